// What the start program tells the device stand-ins (data folder, next photo, where lines go).
namespace Stubs
{
    public static class StandIn
    {
        public static string DataFolder { get; set; }   // settings.json, contacts.json; null = in memory
        public static string NextPhoto { get; set; }    // image file the next camera/gallery request returns (then cleared)
        public static System.Action<string> Log { get; set; } = System.Console.WriteLine; // toasts, loading, dialled, texted…
    }
}
