/*
 * Ends the app by killing its own process at once, with no activity shutdown.
 */
using FenviVex.Services;

namespace FenviVex.Droid.Services
{
    public class ExitAPPForDroid : IExitApp
    {
        public void ExitThisAPPFunc()
        {
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }
    }
}
