/*
 * Recolours the native Android progress bar behind a Xamarin.Forms ProgressBar once the base
 * renderer has created it. A white colour filter is applied on every API level. API 21 and later
 * also get a hex-coloured progress tint and a transparent track tint.
 */
using FenviVex.Control;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using FenviVex.Droid;
using FenviVex.Droid.Renderer;
using Android.Graphics;

namespace FenviVex.Droid.Renderer
{
    public class CustomProgressBarRenderer:ProgressBarRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ProgressBar> e)        
        {
            base.OnElementChanged(e);
            Control.ProgressDrawable.SetColorFilter(Xamarin.Forms.Color.FromHex("#ffffff").ToAndroid(), PorterDuff.Mode.SrcIn);
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                Control.ProgressTintList = Android.Content.Res.ColorStateList.ValueOf(Xamarin.Forms.Color.FromHex("#ffa509").ToAndroid());
                Control.ProgressBackgroundTintList = Android.Content.Res.ColorStateList.ValueOf(Xamarin.Forms.Color.Transparent.ToAndroid());
            }

        }


    }
}
