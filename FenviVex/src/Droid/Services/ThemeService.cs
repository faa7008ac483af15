/*
 * Colours the status bar on API 21 and later. Adding DrawsSystemBarBackgrounds first lets the
 * window paint the bar with the hex colour set next.
 */
using FenviVex.Services;
using Android.OS;
using Plugin.CurrentActivity;

namespace FenviVex.Droid.Services
{
    public class ThemeService : IThemeService
    {
        public void ApplyThemeStatusBar()
        {
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                var window = CrossCurrentActivity.Current.Activity.Window;

                window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);

                //设置statusBar颜色
                window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#ffa506"));
            }
        }
    }

}
