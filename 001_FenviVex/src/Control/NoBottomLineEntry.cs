using Android.Graphics.Drawables;
using FenviVex.Common;
using FenviVex.Droid.Control.EventControl;
using FenviVex.Droid.Helper;
using FenviVex.Helper;
using Plugin.DeviceInfo;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
namespace FenviVex.Control
{
    /// <summary>
    /// Adds no members to Entry and behaves as a plain Entry.
    /// </summary>
    public class NoBottomLineEntry:Entry
    {
        public NoBottomLineEntry()
        {

        }
    }
}
