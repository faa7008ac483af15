/*
 * Chooses and replaces the app's root page, each time wrapped in a FreshMvvm navigation container.
 * The constructor first registers the service interfaces with FreshIOC. It then shows a guide page
 * on first install, or otherwise the main or login page depending on the saved sign-in flag.
 * Later, Login and LogOut swap the root page between main and login. OnStart calls ReLoginApp,
 * which logs out when Settings.JudgeNullForReLogin returns true.
 */
using System;
using FreshMvvm;
using static FenviVex.Common.BasePageModel;
using FenviVex.Helpers;
using FenviVex.PageModels;
using FenviVex.Services;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;

namespace FenviVex
{
    public partial class App : Application
    {
        public const string NAVIGATION_LOGIN = "Nav_LOGIN";
        public const string NAVIGATION_MAIN = "Nav_MAIN";

        /// <summary>
        /// Only the constructor stores into these fields; Login and LogOut replace MainPage without
        /// updating them.
        /// </summary>
        FreshNavigationContainer _loginNav;
        FreshNavigationContainer _mainPage;
        FreshNavigationContainer _guidPage;

        public App()
        {
            // Registration must come before any page model is resolved below, so that FreshMvvm
            // can supply these services to page model constructors from the container.
            ConfigIoC();
            if (!Settings.IsFirstInstall)
            {
                if (Settings.IsSighIn)
                    MainPage = _mainPage = new FreshNavigationContainer(FreshPageModelResolver.ResolvePageModel<MainPageModel>()) { BarBackgroundColor = Color.FromHex("#ffa509"), BarTextColor = Color.White };
                else
                    MainPage = _loginNav = new FreshNavigationContainer(FreshPageModelResolver.ResolvePageModel<LoginPageModel>()) { BarBackgroundColor = Color.FromHex("#ffa509"), BarTextColor = Color.White };

            }
            else
            {
                MainPage = _guidPage = new FreshNavigationContainer(FreshPageModelResolver.ResolvePageModel<GuidPageModel>());
                // The flag is cleared right after the guide page is set, so later launches skip
                // the guide and go straight to the main or login page.
                Settings.IsFirstInstall = false;
            }

        }

        public void LogOut()
        {
            try
            {
                // The new root page is set on the UI thread, so LogOut can be called from
                // background code; any exception thrown while scheduling is swallowed by the empty
                // catch.
                Device.BeginInvokeOnMainThread(() =>
                {
                    MainPage = new FreshNavigationContainer(FreshPageModelResolver.ResolvePageModel<LoginPageModel>()) { BarBackgroundColor = Color.FromHex("#ffa509"), BarTextColor = Color.White };
                });
            }
            catch (Exception)
            {
            }
        }
        public void Login(User user)
        {
            // The user object is passed to MainPageModel as its init data; unlike LogOut, this
            // assignment runs on the calling thread rather than being marshalled to the UI thread.
            MainPage = new FreshNavigationContainer(FreshPageModelResolver.ResolvePageModel<MainPageModel>(user)) { BarBackgroundColor = Color.FromHex("#ffa509"), BarTextColor = Color.White };
        }

        //配置IoC
        private void ConfigIoC()
        {
            FreshIOC.Container.Register<IPageModelExtensionMethods, PageModelExtensionMethods>();
            FreshIOC.Container.Register<INewsService, NewsService>();
            FreshIOC.Container.Register<IMeService, MeService>();
            FreshIOC.Container.Register<IMainService, MainService>();
            FreshIOC.Container.Register<ILoginService, LoginService>();
            FreshIOC.Container.Register<INewHouseService, NewHouseService>();
            FreshIOC.Container.Register<IHouseSourceService, HouseSourceService>();
            FreshIOC.Container.Register<IRecordService, RecordService>();
            FreshIOC.Container.Register<ISettingServic, SettingServic>();
            FreshIOC.Container.Register<IMortgageServic, MortgageServic>();
            FreshIOC.Container.Register<FenviVex.Services.MiniShop.IMiniShopMeService, FenviVex.Services.MiniShop.MiniShopMeService>();
            FreshIOC.Container.Register<Services.ClientSource.IClientSourceServices, Services.ClientSource.ClientSourceServices>();
            FreshIOC.Container.Register<Services.DataRank.IDataRankService, Services.DataRank.DataRankService>();
            FreshIOC.Container.Register<FenviVex.Services.MyHouseAndCustomers.IMyHouseService, FenviVex.Services.MyHouseAndCustomers.MyHouseService>();
            FreshIOC.Container.Register<FenviVex.Services.MyHouseAndCustomers.IMyCustomersService, FenviVex.Services.MyHouseAndCustomers.MyCustomersService>();
            FreshIOC.Container.Register<IHouseApplyRecordService, HouseApplyRecordService>();
            FreshIOC.Container.Register<FenviVex.Services.AbroadHouseSource.IAbroadHouseService, FenviVex.Services.AbroadHouseSource.AbroadHouseService>();

        }

        protected async override void OnStart()
        {
            // The sign-in state is rechecked only when the install is not a first install and the
            // saved flag says signed in; otherwise start does nothing.
            if (!Settings.IsFirstInstall)
            {
                if (Settings.IsSighIn)
                    ReLoginApp();
            }
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        protected void ReLoginApp()
        {
            if (Settings.JudgeNullForReLogin())
            {
                LogOut();
            }
        }
    }
}
