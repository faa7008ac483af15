/*
 * Hosts a JsWebview inside a page whose content is an AbsoluteLayout holding two full-size
 * children: the web view stack and, above it, a semi-transparent overlay. The web view's source
 * and refresh command are bound to the page model's WebSource and Refresh, and data sent back from
 * the web content goes to the page model's H5Data. The overlay is shown when navigation starts and
 * hidden when it ends. On iOS a colored spacer sits above the web view. The hardware back button
 * pops the page model.
 */
using System;
using System.Linq;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Control;
using FreshMvvm;
using FenviVex.PageModels.MiniShop;
using FenviVex.Services;

namespace FenviVex.Pages.MiniShop
{
    public class MiniShopWebViewPage : BaseContentPage
    {
        /// <summary>
        /// Returns null if BindingContext is not a MiniShopWebViewPageModel, so the web callback
        /// below needs the binding context set before web content sends data.
        /// </summary>
        public MiniShopWebViewPageModel _selfViewModel
        {
            get
            {
                return BindingContext as MiniShopWebViewPageModel;
            }
        }

        #region


        private JsWebview _web;

        StackLayout mainStackL;
        private StackLayout MainStackL
        {
            get
            {
                return mainStackL;
            }

            set
            {
                // Assigning the same instance again returns early and raises no PropertyChanged.
                if (object.Equals(mainStackL, value))
                {
                    return;
                }

                mainStackL = value;
                OnPropertyChanged("MainStackL");
            }
        }

        AbsoluteLayout rootAbsoL;
        private AbsoluteLayout RootAbsoL
        {
            get
            {
                return rootAbsoL;
            }

            set
            {
                if (object.Equals(rootAbsoL, value))
                {
                    return;
                }

                rootAbsoL = value;
                OnPropertyChanged("RootAbsoL");
            }
        }

        StackLayout popView;
        private StackLayout PopView
        {
            get
            {
                return popView;
            }

            set
            {
                if (object.Equals(popView, value))
                {
                    return;
                }

                popView = value;
                OnPropertyChanged("PopView");
            }
        }
        #endregion

        public MiniShopWebViewPage()
        {
            BackgroundColor = Color.FromRgba(105, 105, 105, 0.5);


            _web = new JsWebview
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgba(105, 105, 105, 0.5)
            };
            // Navigating shows PopView and Navigated hides it, so the overlay covers the web view
            // while each page loads.
            _web.Navigating += _web_Navigating;
            _web.Navigated += _web_Navigated;
            _web.SetBinding(WebView.SourceProperty, "WebSource");
            _web.SetBinding(JsWebview.RefreshCommandProperty, "Refresh");
            // The callback is dispatched to the main thread before reaching the page model, so
            // H5Data runs on the UI thread whatever thread JsWebview calls it from.
            _web.RegisterAction(x =>
            {
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _selfViewModel.H5Data(x);
                    });

                }
            });

            //背景
            MainStackL = new StackLayout();
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Spacer height is 20 by default and becomes 44 only when the device service
                // returns exactly that type string; any other string keeps 20.
                int size = 20;
                IDeviceTypServer deviceTypServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var dString = deviceTypServer.GetDeviceTypeStrFunc();
                if (dString == "IPHONE_SIZE_5.8")
                {
                    size = 44;
                }

                // This replaces the plain StackLayout created above; with Spacing 0 the web view
                // starts directly under the spacer box.
                MainStackL = new StackLayout
                {
                    BackgroundColor = Color.Tomato,
                    Children =
                        {
                            new BoxView{
                                 HeightRequest= size  ,
                                 HorizontalOptions = LayoutOptions.FillAndExpand ,
                                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE
                            }
                            , _web
                        },
                    Spacing = 0
                };
            }
            else
            {
                MainStackL = new StackLayout
                {
                    Children =
                        {
                             _web
                        },
                    Spacing = 0
                };

            }


            //页面窗口
            RootAbsoL = new AbsoluteLayout();

            // Added to RootAbsoL after MainStackL, so it is drawn on top of the web view; it
            // starts hidden until the first Navigating event.
            PopView = new StackLayout
            {
                BackgroundColor = Color.FromRgba(105, 105, 105, 0.5),
                IsVisible = false
            };

            // Bounds (0,0,1,1) with all flags proportional make the child fill the whole
            // AbsoluteLayout at any size.
            AbsoluteLayout.SetLayoutBounds(MainStackL, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(MainStackL, (AbsoluteLayoutFlags.All));
            RootAbsoL.Children.Add(MainStackL);

            AbsoluteLayout.SetLayoutBounds(PopView, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(PopView, (AbsoluteLayoutFlags.All));
            RootAbsoL.Children.Add(PopView);

            Content = RootAbsoL;
        }

        private void _web_Navigated(object sender, WebNavigatedEventArgs e)
        {
            PopView.IsVisible = false;
        }

        private void _web_Navigating(object sender, WebNavigatingEventArgs e)
        {
            PopView.IsVisible = true;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true stops the platform's default back handling, so leaving the page
            // depends entirely on PopPageModel.
            ViewModel.PopPageModel();
            return true;
        }
    }
}
