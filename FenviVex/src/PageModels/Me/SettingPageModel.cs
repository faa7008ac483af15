/*
 * Backs a settings page. It shows iOS notification status text, IsSound and IsShock toggles and a
 * cache-size label, and offers commands for editing the password or phone number, clearing the
 * cache and logging out. The constructor reads the notification state from IPlatformService on iOS
 * only and seeds the toggles from Settings. Toggle changes are written back to Settings only when
 * the view disappears. Logout resets the stored token and sign-in flag, records the logout through
 * the analytics service, and then hands control to the app's own LogOut.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Acr.UserDialogs;
using FenviVex.Helpers;
using FenviVex.Services;

namespace FenviVex.PageModels.Me
{
    public class SettingPageModel : BasePageModel
    {
        /// <summary>
        /// Used only in the constructor, to ask whether notifications are on.
        /// </summary>
        IPlatformService _platformService;
        /// <summary>
        /// Used only by LogOut, to record the logout event.
        /// </summary>
        IAnalyticsService _analyticsService;

        /// <summary>
        /// Filled only on iOS. On other platforms it stays null.
        /// </summary>
        string _IOSTip;
        /// <summary>
        /// IOS消息提醒
        /// </summary>
        public string IOSTip
        {
            set
            {
                if (string.Equals(_IOSTip, value))
                    return;
                _IOSTip = value;
                RaisePropertyChanged(nameof(IOSTip));
            }
            get
            {
                return _IOSTip;
            }
        }

        private bool _IsSound;
        public bool IsSound
        {
            set
            {
                if (_IsSound == value)
                    return;
                _IsSound = value;
                RaisePropertyChanged(nameof(IsSound));
            }
            get
            {
                return _IsSound;
            }
        }

        private bool _IsShock;
        public bool IsShock
        {
            set
            {
                if (_IsShock == value)
                    return;
                _IsShock = value;
                RaisePropertyChanged(nameof(IsShock));
            }
            get
            {
                return _IsShock;
            }
        }

        private Command _EditPwdCommand;
        public Command EditPwdCommand
        {
            set
            {
                if (Equals(_EditPwdCommand, value))
                    return;
                _EditPwdCommand = value;
                RaisePropertyChanged(nameof(EditPwdCommand));
            }
            get
            {
                return _EditPwdCommand;
            }
        }

        private Command _LogOutCommand;
        public Command LogOutCommand
        {
            set
            {
                if (Equals(_LogOutCommand, value))
                    return;
                _LogOutCommand = value;
                RaisePropertyChanged(nameof(LogOutCommand));
            }
            get
            {
                return _LogOutCommand;
            }
        }

        private Command _ClearCommand;
        public Command ClearCommand
        {
            set
            {
                if (Equals(_ClearCommand, value))
                    return;
                _ClearCommand = value;
                RaisePropertyChanged(nameof(ClearCommand));
            }
            get
            {
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Display text only. No size is measured in this class: the constructor sets "12M" and a
        /// confirmed clear sets "0M".
        /// </summary>
        string _CacheNumber;
        public string CacheNumber
        {
            set
            {
                if (string.Equals(_CacheNumber, value))
                    return;
                _CacheNumber = value;
                RaisePropertyChanged(nameof(CacheNumber));
            }
            get
            {
                return _CacheNumber;
            }
        }

        /// <summary>
        /// Shows "已打开" or "已关闭" on iOS according to IPlatformService.GetNotification. It is never
        /// set on other platforms.
        /// </summary>
        string _Notification;
        public string Notification
        {
            set
            {
                if (string.Equals(_Notification, value))
                    return;
                _Notification = value;
                RaisePropertyChanged(nameof(Notification));
            }
            get
            {
                return _Notification;
            }
        }

        private Command _EditPhoneCommand;
        public Command EditPhoneCommand
        {
            set
            {
                if (Equals(_EditPhoneCommand, value))
                    return;
                _EditPhoneCommand = value;
                RaisePropertyChanged(nameof(EditPhoneCommand));
            }
            get
            {
                return _EditPhoneCommand;
            }
        }

        public SettingPageModel(IPlatformService platFormService, IAnalyticsService analyticsService)
        {
            _platformService = platFormService;
            _analyticsService = analyticsService;

            // The notification texts depend on a platform-specific query, so this whole block is
            // skipped off iOS.
            if (Device.RuntimePlatform == Device.iOS)
            {
                if (_platformService.GetNotification())
                {
                    Notification = "已打开";
                    IOSTip = "开启状态下,软件退出后也可接收本地消息通知.";
                }
                else
                {
                    Notification = "已关闭";
                    IOSTip = "关闭状态下,软件退出后不接收本地消息通知.";
                }

            }

            EditPwdCommand = new Command(GoEditPwd);
            EditPhoneCommand = new Command(GoEditPhone);
            LogOutCommand = new Command(LogOut);
            ClearCommand = new Command(ClearCache);

            // Copies the persisted values into the model. Because the setters raise change
            // notifications, bound switches start in the saved state.
            IsSound = Settings.IsSound;
            IsShock = Settings.IsShock;

            CacheNumber = "12M";

        }
        //清除缓存
        private async void ClearCache(object obj)
        {
            // The awaited result is true only when the user picks the first, accept button "确定".
            // Cancelling leaves the label unchanged.
            var isOk = await CoreMethods.DisplayAlert("清除缓存数据", "确定要清除缓存数据吗？", "确定", "取消");
            if (isOk)
            {
                //如果是okay 清除数据
                CacheNumber = "0M";
            }
        }
        //退出登陆
        private void LogOut()
        {
            // The token and sign-in flag are reset before the app-level logout runs, so whatever
            // App.LogOut does next starts from signed-out settings.
            Settings.Token = "";
            Settings.IsSighIn = false;
            _analyticsService.TrackLogout();
            // 初始化
            ((App)App.Current).LogOut();
        }
        //修改密码
        private void GoEditPwd()
        {
            // Records a Umeng analytics event before navigating to the password editor.
            UmengAnalytics.TrackEvent("个人设置 - 修改密码", null);
            CoreMethods.PushPageModel<EditPwdPageModel>(true);
        }
        //修改手机号
        private void GoEditPhone()
        {
            // Records a Umeng analytics event before navigating to the phone-number editor.
            UmengAnalytics.TrackEvent("个人设置 - 修改手机号", null);
            CoreMethods.PushPageModel<EditPhonePageModel>(true);
        }

        /// <summary>
        /// Saving here rather than in the setters means toggle changes reach Settings only when the
        /// page goes away. Until then, they exist only in this model.
        /// </summary>
        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            Settings.IsShock = IsShock;
            Settings.IsSound = IsSound;
        }
    }
}
