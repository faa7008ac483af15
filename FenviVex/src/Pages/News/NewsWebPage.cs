/*
 * Builds a full-screen page around a web view and hands messages from its script to the page
 * model. Both web views are created, but only one is shown. On iOS the shown one is the JsWebview,
 * bound to WebSource, with a coloured spacer above it. On other platforms it is the
 * CustomWebView2, bound to NewsWebSource and to the Refresh command. A hidden grey overlay sits
 * over the content inside an absolute layout. Each time the page appears, the page model is
 * re-initialised with WebSource.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using FenviVex.PageModels.News;
using FenviVex.Control;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Services;
using FenviVex.PageModels;

namespace FenviVex.Pages.News
{
    public class NewsWebPage : FreshBaseContentPage
    {
        JsWebview _web;
             // 资讯的
        CustomWebView2 _androidWeb;
        /// <summary>
        /// The 'as' cast gives null when BindingContext is unset or is not a NewsWebPageModel, so
        /// callers must check before use.
        /// </summary>
        public FenviVex.PageModels.News.NewsWebPageModel _selfViewModel
        {
            get
            {
                return this.BindingContext as FenviVex.PageModels.News.NewsWebPageModel;
            }
        }

        #region view

        StackLayout _MainStackL;
        /// <summary>
        /// The setters for the layout properties skip equal values and raise OnPropertyChanged only
        /// on a real change.
        /// </summary>
        StackLayout MainStackL
        {
            get
            {
                return _MainStackL;
            }
            set
            {
                if (object.Equals(_MainStackL, value))
                    return;
                _MainStackL = value;
                OnPropertyChanged("MainStackL");
            }
        }

        AbsoluteLayout _RootAbsoL;
        private AbsoluteLayout RootAbsoL
        {
            get
            {
                return _RootAbsoL;
            }
            set
            {
                if (object.Equals(_RootAbsoL, value))
                    return;
                _RootAbsoL = value;
                OnPropertyChanged("RootAbsoL");
            }
        }



        StackLayout _PopView;
        StackLayout PopView
        {
            get
            {
                return _PopView;
            }
            set
            {
                if (object.Equals(_PopView, value))
                    return;
                _PopView = value;
                OnPropertyChanged("PopView");
            }
        }

        #endregion

        public NewsWebPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            // The page and the overlays use the same grey at alpha 0.5, so the content behind
            // shows through.
            this.BackgroundColor = Color.FromRgba(105, 105, 105, 0.5);
            _web = new JsWebview
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgba(105, 105, 105, 0.5),
            };
            // Binding paths are looked up on whatever BindingContext the page receives.
            _web.SetBinding(WebView.SourceProperty, "WebSource");
            // Data the page script sends is passed to H5Data on the main thread, because the page
            // model may touch UI-bound state.
            _web.RegisterAction((data) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                     _selfViewModel.H5Data(data);
                });
            });

            _androidWeb = new CustomWebView2
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The binding gives the page model's Refresh command to the Android-side view, so the
            // view can trigger reloads.
            _androidWeb.SetBinding(CustomWebView2.RefreshCommandProperty, "Refresh");
            _androidWeb.SetBinding(WebView.SourceProperty, "NewsWebSource");

            

            MainStackL = new StackLayout();
            if (Device.RuntimePlatform == "iOS")
            {
                // The spacer height defaults to 20. Only the device type string "IPHONE_SIZE_5.8"
                // raises it to 45.
                int height = 20;
                var totalService = FreshIOC.Container.Resolve<IDeviceTypServer>();
                string deviceName = totalService.GetDeviceTypeStrFunc();
                if (deviceName == "IPHONE_SIZE_5.8")
                {
                    height = 45;
                }
                var stackL = new StackLayout()
                {
                    Children = { new BoxView
                        {
                            HeightRequest = height,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE
                        }, _web},
                    Spacing = 0,
                };
               
                this.MainStackL = stackL;
            }
            else
            {
                this.MainStackL = new StackLayout()
                {
                    Children = { _androidWeb },
                    Spacing = 0,
                };
            }


            // AbsoluteLayout is used so that the main content and the overlay can occupy the same
            // area.
            RootAbsoL = new AbsoluteLayout();
            PopView = new StackLayout()
            {
                BackgroundColor = Color.FromRgba(105, 105, 105, 0.5),
                IsVisible = false,
            };

            // With AbsoluteLayoutFlags.All, the rectangle (0, 0, 1, 1) is proportional and fills
            // the whole layout. PopView is added second, so it draws on top once made visible.
            RootAbsoL.Children.Add(MainStackL, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            RootAbsoL.Children.Add(PopView, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            this.Content = RootAbsoL;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Init runs again on every appearance, not just the first, but only when the
            // BindingContext is a NewsWebPageModel.
            if (this._selfViewModel != null && _androidWeb != null)
                this._selfViewModel.Init(this._selfViewModel.WebSource);
        }


    }
}
