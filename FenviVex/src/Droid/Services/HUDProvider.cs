/*
 * Shows a message as a short Android toast on the Xamarin.Forms context.
 */
using Android.Widget;
using Xamarin.Forms;
using FenviVex.Services.Comman;
using FenviVex.Services;
using Android.App;
using Android.OS;


namespace FenviVex.Droid.Services
{
    public class HUDProvider : IHUDProvider
    {
        public void ShowToast(string message = null)
        {
            Toast.MakeText(Forms.Context, message, ToastLength.Short).Show();
        }
    }
}
