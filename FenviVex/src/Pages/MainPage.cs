/*
 * Builds the app's four-tab main screen and routes tab changes to sub-models held by the main view
 * model. The constructor creates one child page per menu entry in a fixed order: home, house
 * source, client source, then me. A CurrentPageChanged handler logs an analytics event for the
 * selected tab. For the house, client and me tabs it also binds that tab to a sub-model of the
 * main model. The main model is read from BindingContext, so ViewModel is null until a
 * MainPageModel is bound, and back presses go to the model's exit routine when one is bound.
 */
using FFImageLoading.Forms;
using FenviVex.PageModels;
using FenviVex.PageModels.HouseSource;
using FenviVex.Pages.HouseSource;
using Plugin.Connectivity;
using System;
using FenviVex.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using FenviVex.Pages.Me;
using FenviVex.Pages.ClientSource;
using FenviVex.Services;

namespace FenviVex.Pages
{
    public class MainPage : BaseTabbedPage
    {
        /// <summary>
        /// 获取应用分析管理服务实例
        /// </summary>
        public IAnalyticsService _analyticsService;

        /// <summary>
        /// Returns null when BindingContext is missing or of another type; OnAppearing, the tab
        /// handler and OnBackButtonPressed all read it.
        /// </summary>
        public MainPageModel ViewModel {
            get {
                return BindingContext as MainPageModel;
            }
        }

        /// <summary>
        /// 页面即将进入时事件处理程序
        /// </summary>
        protected override void OnAppearing ()
        {
            // Runs on every appearance, not only the first, and throws if no MainPageModel has
            // been bound yet.
            ViewModel.StrongUpdateFunc ();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FenviVex.Pages.MainPage"/> class.
        /// </summary>
        public MainPage (IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;

            //  隐藏返回按钮和导航栏
            NavigationPage.SetHasBackButton (this, false);
            NavigationPage.SetHasNavigationBar (this, false);

            // Order matters: the switch below picks the page type by list index, so reordering
            // entries changes which page gets which title and icon.
            var pagesList = new List<Menu> ();
            pagesList.Add (new Menu () { Title = "工作台", IconName = "worktable" });
            pagesList.Add (new Menu () { Title = "房源", IconName = "house", });
            pagesList.Add (new Menu () { Title = "客源", IconName = "guest", });
            pagesList.Add (new Menu () { Title = "我的", IconName = "me", });

            for (int i = 0; i < pagesList.Count; i++) {
                var title = pagesList [i].Title;
                // IconName is lowercased and given a .png suffix, so an IconName of "House" would
                // load "house.png"; the cast assumes FromFile returns a FileImageSource.
                var icon = (FileImageSource)ImageSource.FromFile (string.Format ("{0}.png", pagesList [i].IconName.ToLowerInvariant ()));

                Page page = null;
                // Indexes 0 to 2 map to specific pages, and any index from 3 up falls to MePage,
                // so a fifth menu entry would create a second MePage.
                switch (i) {
                case 0:
                    page = new HomePage ();
                    break;
                case 1:
                    page = new HouseSourcePage ();
                    break;
                case 2:
                    page = new ClientSourcePage ();
                    break;
                default:
                    page = new MePage ();
                    break;
                }

                page.Title = title;
                page.Icon = icon;
                Children.Add (page);
            }

            // Subscribed only after all children are added, so building the initial tabs does not
            // run this handler.
            this.CurrentPageChanged += new EventHandler (MainPage_CurrentPageChanged);
        }

        private void MainPage_PagesChanged (object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// 当前页面改变后的事件处理程序
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void MainPage_CurrentPageChanged (object sender, EventArgs e)
        {
            var MainObj = sender as MainPage;
            var item = MainObj.CurrentPage;
            // Dispatch is by the runtime type name as a string, so renaming a page class makes its
            // branch silently stop matching.
            string st = item.GetType ().Name;

            switch (st) {
            case "HouseSourcePage":
                _analyticsService.TrackEvent ("房源标签", null);

                // Every selection of the tab re-binds it and calls Init(null) again; CoreMethods
                // is copied from the main model only after Init has run.
                item.BindingContext = ViewModel.HouseSourceModel;
                ViewModel.HouseSourceModel.Init (null);
                ViewModel.HouseSourceModel.CoreMethods = ViewModel.CoreMethods;
                break;
            case "ClientSourcePage":
                _analyticsService.TrackEvent ("客源标签", null);

                item.BindingContext = ViewModel.ClientSourceModel;
                ViewModel.ClientSourceModel.Init (null);
                ViewModel.ClientSourceModel.CoreMethods = ViewModel.CoreMethods;
                break;
            // The home tab is only logged; its binding context is left as it was.
            case "HomePage":
                // 工作台
                _analyticsService.TrackEvent ("工作台标签", null);
                break;
            case "MePage":
                _analyticsService.TrackEvent ("我的标签", null);

                item.BindingContext = ViewModel.MeModel;
                ViewModel.MeModel.Init (null);
                ViewModel.MeModel.CoreMethods = ViewModel.CoreMethods;
                break;
            }
        }

        protected override bool OnBackButtonPressed ()
        {
            // With a main model bound, the press is consumed by returning true and the model's
            // exit logic runs; otherwise the default back handling applies.
            if (ViewModel != null) {
                ViewModel.ExitMainPage ();
                return true;
            } else {

                return base.OnBackButtonPressed ();
            }
        }

        /// <summary>
        /// Holds a tab's title and icon base name; it is used only while the constructor builds the
        /// tabs.
        /// </summary>
        public class Menu
        {
            public string Title;
            public string IconName;
        }
    }
}
