// The start on this machine (what the launcher starts MainActivity for on a phone):
//   dotnet run --project stubs/Host -- [--data DIR] [--api URL]
// Starts the stand-in API in-process unless --api is given, starts the app with its data in DIR (a new
// temp folder when omitted), prints the screen, then reads commands from stdin, one a line, printing
// the screen after each: tap N, type N text, pick N i, item N i, toggle N, date N yyyy-mm-dd, tab i,
// back, answer text, refresh N, js N text, photo PATH, show, quit (N is a number on the screen).
using System;
using System.IO;
using Stubs.Api;
using Stubs.Host;

string data = null, api = null;
for (int i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "--data") data = args[++i];
    else if (args[i] == "--api") api = args[++i];
}
data ??= Path.Combine(Path.GetTempPath(), "fenvivex-" + Guid.NewGuid().ToString("N").Substring(0, 8));
data = Path.GetFullPath(data);
Console.WriteLine("data folder: " + data);

ApiServer server = null;
if (api == null)
{
    server = ApiServer.Start();
    api = server.BaseUrl;
}
Console.WriteLine("API: " + api);

using (var session = HostSession.Start(data, api, Console.WriteLine))
{
    Console.Write(session.Text);
    string line;
    while (!session.Closed && (line = Console.ReadLine()) != null)
    {
        if (line.Trim().Length == 0)
            continue;
        Console.WriteLine("> " + line);
        Console.Write(session.Run(line));
    }
}
server?.Dispose();
