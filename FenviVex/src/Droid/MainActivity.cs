/*
 * Hosts the Xamarin.Forms app on Android: the activity sets up renderers and plugins, registers
 * Android implementations of the shared service interfaces with FreshIOC, and then loads App.
 * Shared code that starts the camera or the picture picker first assigns one of the two
 * TaskCompletionSource properties. OnActivityResult completes it when the result returns: a stream
 * over _file for PickImageId, a list of byte arrays for request code 100, or null when cancelled.
 * MainApplication registers itself for activity lifecycle callbacks so that CrossCurrentActivity
 * tracks the last activity created, started or resumed, and it configures sharing and analytics
 * once per process.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;

using HockeyApp.Android;

using Com.Umeng.Analytics;
using Com.Umeng.Socialize;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using ZXing.Net.Mobile.Forms.Android;

using FFImageLoading.Forms.Droid;

using CarouselView.FormsPlugin.Android;

using RoundedBoxView.Forms.Plugin.Droid;

using Org.Xmlpull.V1;
using String = System.String;
using IO.Selsatia.Picker;
using System.Collections.Generic;
using Plugin.Permissions;
using IO.Selsatia.Picker.Config;
using IO.Selsatia.Picker.Utils;
using System.IO;

using Android.Support.V4.App;
using Android.Support.V4.Content;
using Uri = Android.Net.Uri;

namespace FenviVex.Droid
{
    [Activity (Label = "酷客部落", 
		Icon = "@drawable/icon", 
		Theme = "@style/MainTheme", 
		ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Request code for camera capture; OnActivityResult matches it and reads the photo back
        /// from _file rather than from the returned intent.
        /// </summary>
        public static readonly int PickImageId = 1000; 
        /// <summary>
        /// Static so the code that launches the camera can set the output file and OnActivityResult
        /// can reopen it; it must point at the captured file before a PickImageId result arrives.
        /// </summary>
        public static Java.IO.File _file;
        public static Java.IO.File _dir;

        /// <summary>
        /// Completed in OnActivityResult for PickImageId; a fresh instance is needed per capture,
        /// since a TaskCompletionSource accepts only one SetResult.
        /// </summary>
        public TaskCompletionSource<System.IO.Stream> TakePhotoTaskCompletionSource { set; get; }

        /// <summary>
        /// Completed for request code 100 with every picked image, or null on cancel; like the
        /// camera source, assign a new one before each pick.
        /// </summary>
        public TaskCompletionSource<List<byte[]>> PickImageTaskCompletionSource { set; get; }

        protected override void OnCreate (Bundle bundle)
        {
            // Assigned before base.OnCreate so the AppCompat Forms activity inflates these tab and
            // toolbar layouts.
            FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate (bundle);

            // Forms.Init must come before the renderer inits and LoadApplication, which depend on
            // an initialized Forms runtime.
            Forms.Init (this, bundle);
            Acr.UserDialogs.UserDialogs.Init (this);
            ZXing.Net.Mobile.Forms.Android.Platform.Init ();
            CachedImageRenderer.Init ();
            CarouselViewRenderer.Init ();
            RoundedBoxViewRenderer.Init ();
            ZXing.Mobile.MobileBarcodeScanner.Initialize (Application);

            MobclickAgent.SetDebugMode (true);

            //初始化HockeyApp
            CrashManager.Register(this, "YOUR_HOCKEYAPP_APP_ID", new MCrashManagerListener());

            // Registrations precede LoadApplication so page models resolving these interfaces
            // while App is built can find them.
            FreshMvvm.FreshIOC.Container.Register<FenviVex.Services.IThemeService, FenviVex.Droid.Services.ThemeService> ();
            FreshMvvm.FreshIOC.Container.Register<FenviVex.Services.IPlatformService, FenviVex.Droid.Services.AndroidPlatformService> ();
            FreshMvvm.FreshIOC.Container.Register<FenviVex.Services.Comman.IMediaService, FenviVex.Droid.Services.MediaService>();
            FreshMvvm.FreshIOC.Container.Register<FenviVex.Services.IDialer, FenviVex.Droid.Services.PhoneDialerForAndroid>();
            FreshMvvm.FreshIOC.Container.Register<FenviVex.Services.ISocialService, FenviVex.Droid.Services.SocialService>();
            FreshMvvm.FreshIOC.Container.Register<FenviVex.Services.IAnalyticsService, FenviVex.Droid.Services.AnalyticsService>();
            FreshMvvm.FreshIOC.Container.Register<FenviVex.Services.IFirstPinYinChar, FenviVex.Droid.Services.FirstPinYin>();
            FreshMvvm.FreshIOC.Container.Register<FenviVex.Services.IPushService, FenviVex.Droid.Services.PushService>();
            FreshMvvm.FreshIOC.Container.Register<FenviVex.Services.Comman.IHUDProvider, FenviVex.Droid.Services.HUDProvider>();
            FreshMvvm.FreshIOC.Container.Register<FenviVex.Services.ICheckUpdateAndDownload, FenviVex.Droid.Services.CheckUpdateAndDowndload>();
            FreshMvvm.FreshIOC.Container.Register<FenviVex.Services.IReadSIMCardMsgServer, FenviVex.Droid.Services.ReadSIMCardMsgServer_Droid>();

            LoadApplication (new App ());	
        }

        public override void OnRequestPermissionsResult (int requestCode, string [] permissions, [GeneratedEnum] Permission [] grantResults)
        {
            base.OnRequestPermissionsResult (requestCode, permissions, grantResults);
            // Forwards results to Plugin.Permissions so its pending permission requests complete.
            PermissionsImplementation.Current.OnRequestPermissionsResult (requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult (requestCode, resultCode, data);
            // Request code 100 carries the picture picker result; GetImages turns the chosen items
            // into byte arrays.
            if (requestCode == 100) {
                if (resultCode == Result.Ok) {
                    GetImages (data);
                } else {
                    PickImageTaskCompletionSource.SetResult (null);
                }
            }
            // 注意！！ 下面 的这句能够让 插件 知道 页面 执行 了 回调，
            // 很 关键的 ，如果 没有 的话，无法 正常 使用 回调 
            UMShareAPI.Get (this).OnActivityResult (requestCode, (int) resultCode, data);

            // The stream is handed to the awaiting code unread and is not disposed here, so that
            // code must close it.
            if (requestCode == PickImageId) {
                if (resultCode == Result.Ok) {
                    Intent intent = new Intent(Intent.ActionMediaScannerScanFile);
                    Uri mUri = Uri.FromFile(_file);
                    System.IO.Stream Tos = ContentResolver.OpenInputStream(mUri);
                    TakePhotoTaskCompletionSource.SetResult(Tos);

                } else {
                    TakePhotoTaskCompletionSource.SetResult (null);
                }
            }
        }

        /// <summary>
        /// Copies each URI returned by PicturePickerUtils fully into memory in 1024-byte chunks.
        /// For example, a 2500-byte image is read as 1024, 1024 and 452 bytes; the next Read
        /// returns 0 and the loop ends, giving a 2500-byte array. List order follows ObtainResult,
        /// and an empty selection yields an empty list, not null.
        /// </summary>
        private void GetImages(Intent data)
        {
            List<byte[]> imageBytes = new List<byte[]>();

            IList<Uri> paths =  PicturePickerUtils.ObtainResult (data);
            foreach (var item in paths) {
                byte[] bytes;
                using (System.IO.Stream stream = this.ContentResolver.OpenInputStream (item)) {
                int buffer_size = 1024;
                byte[] temp = new byte[buffer_size];
                using (var ms = new MemoryStream ()) {
                    int size = 0;
                    while ((size = stream.Read (temp, 0, temp.Length)) > 0) {
                        ms.Write (temp, 0, size);
                    }

                    bytes = ms.ToArray ();
                    imageBytes.Add (bytes);
                }
                }
            }

            // Set only after every image has been read, so the awaiting code receives the whole
            // selection at once.
            PickImageTaskCompletionSource.SetResult(imageBytes);
        }


        protected override void OnResume ()
        {
            base.OnResume ();
            // 竖屏 设置，下面两句是 谁 在 前面都 无所谓
            RequestedOrientation = ScreenOrientation.Portrait;
           
            // Paired with MobclickAgent.OnPause in OnPause so the analytics session follows the
            // activity's visible lifetime.
            MobclickAgent.OnResume (this);
        }

        protected override void OnPause ()
        {
            base.OnPause ();
            MobclickAgent.OnPause (this);
        }

        protected override void OnSaveInstanceState (Bundle outState)
        {
            base.OnSaveInstanceState (outState);

        }
    }


    /// <summary>
    /// Returning true makes CrashManager upload detected crash reports without asking the user.
    /// </summary>
    public class MCrashManagerListener : HockeyApp.Android.CrashManagerListener
    {
        //自动检测到崩溃
        public override bool ShouldAutoUploadCrashes()
        {
            return true;
        }

    }

    [Application]
    public class MainApplication : Android.App.Application, Android.App.Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// The Android runtime uses this handle constructor to create the managed Application for
        /// the Java-side object.
        /// </summary>
        public MainApplication (System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transer) : base (handle, transer)
        {
        }

        public override void OnCreate ()
        {
            base.OnCreate ();
            // Registered at process start, before any activity exists, so MainActivity's own
            // creation is also reported to CrossCurrentActivity.
            RegisterActivityLifecycleCallbacks (this);
            UMShareAPI.Get (this);
            // Social platform credentials are set here, once per process, ahead of any activity
            // that shares.
            PlatformConfig.SetQQZone("YOUR_QQ_APP_ID", "YOUR_QQ_APP_KEY");
            PlatformConfig.SetWeixin ("YOUR_WEIXIN_APP_ID", "YOUR_WEIXIN_APP_SECRET");


            Config.Debug = true;
            MobclickAgent.SetDebugMode (true);
            MobclickAgent.SetScenarioType (this, MobclickAgent.EScenarioType.EUmNormal);

        }

        public override void OnTerminate ()
        {
            base.OnTerminate ();
            UnregisterActivityLifecycleCallbacks (this);
        }

        /// <summary>
        /// Created, started and resumed all update CrossCurrentActivity; paused, stopped and
        /// destroyed leave it unchanged, so it keeps the last activity that reached one of those
        /// states.
        /// </summary>
        public void OnActivityCreated (Activity activity, Android.OS.Bundle savedInstanceState)
        {
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityDestroyed (Activity activity)
        {
        }

        public void OnActivityPaused (Activity activity)
        {
        }

        public void OnActivityResumed (Activity activity)
        {
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState (Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted (Activity activity)
        {
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped (Activity activity)
        { 
        }
    }
}
