/*
 * Shows a mini-shop preview: Init takes a MiniShopDetailsInfo, loads its sharable URL into a bound
 * web view and sets the title, while a separate task shows a busy indicator for two seconds. More
 * asks MiniShopMeService whether sharing is allowed and, if so, shows the share popup by raising
 * isAshesShadow and isBouncedLayout together. Confirm and Cancel clear both flags again. The
 * minishop property set in Init gates opening and confirming that popup.
 */
using AsNum.XFControls;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Services.MiniShop;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenviVex.PageModels.MiniShop
{
    public class MiniShopDetailsPreviewPageModel : BasePageModel
    {
        /// <summary>
        /// Used by More and Confirm to ask whether sharing is permitted.
        /// </summary>
        private MiniShopMeService _miniShopMeServer;
        #region 半年数据
        /// <summary>
        /// Init assigns the sharable URL string, which Xamarin.Forms converts implicitly to a URL
        /// web source.
        /// </summary>
        private WebViewSource miniShopHSource;
        public WebViewSource MiniShopHSource
        {
            get { return miniShopHSource; }
            set
            {
                if (Equals(miniShopHSource, value))
                {
                    return;
                }
                miniShopHSource = value;
                RaisePropertyChanged("MiniShopHSource");
            }
        }
        #endregion
        #region 返回
        private Command returnCommand;
        public Command ReturnCommand
        {
            get { return returnCommand; }
            set
            {
                if (Equals(returnCommand, value))
                {
                    return;
                }
                returnCommand = value;
                RaisePropertyChanged("ReturnCommand");
            }
        }
        #endregion

        #region 字符串字段绑定完整微店
        /// <summary>
        /// Page data passed in Init; More and Confirm act only when it is non-null.
        /// </summary>
        private MiniShopDetailsInfo _miniShop;

        public MiniShopDetailsInfo minishop
        {
            get { return _miniShop; }
            set
            {
                if (Equals(_miniShop, value))
                {
                    return;
                }
                _miniShop = value;
                RaisePropertyChanged("minishop");
            }
        }
        #endregion

        #region 头部字段
        private string titleNameText;

        public string TitleNameText
        {
            get { return titleNameText; }
            set
            {
                if (value == titleNameText) return;
                titleNameText = value;
                RaisePropertyChanged("TitleNameText");
            }
        }
        #endregion
        #region 触发更多操作事件
        private Command moreCommand;
        public Command MoreCommand
        {
            get { return moreCommand; }
            set
            {
                if (Equals(moreCommand, value))
                {
                    return;
                }
                moreCommand = value;
                RaisePropertyChanged("MoreCommand");
            }
        }
        #endregion
        #region 背景Grid精确销魂
        /// <summary>
        /// isBouncedLayout and isAshesShadow are always set as a pair in this class, together
        /// showing or hiding the share popup and its shadowed background.
        /// </summary>
        private bool _isBouncedLayout;
        public bool isBouncedLayout
        {
            get { return _isBouncedLayout; }
            set
            {
                if (_isBouncedLayout == value) return;
                _isBouncedLayout = value;
                RaisePropertyChanged("isBouncedLayout");
            }
        }
        #endregion
        #region 背景Grid投影
        private bool _isAshesShadow;
        public bool isAshesShadow
        {
            get { return _isAshesShadow; }
            set
            {
                if (_isAshesShadow == value) return;
                _isAshesShadow = value;
                RaisePropertyChanged("isAshesShadow");
            }
        }
        #endregion

        #region 点击确定弹出界面

        private Command confirmCommand;
        public Command ConfirmCommand
        {
            get { return confirmCommand; }
            set
            {
                if (Equals(confirmCommand, value))
                {
                    return;
                }
                confirmCommand = value;
                RaisePropertyChanged("ConfirmCommand");
            }
        }

        #endregion

        #region 点击取消隐藏
        private Command cancelCommand;
        public Command CancelCommand
        {
            get { return cancelCommand; }
            set
            {
                if (Equals(cancelCommand, value))
                {
                    return;
                }
                cancelCommand = value;
                RaisePropertyChanged("CancelCommand");
            }
        }
        #endregion


        public MiniShopDetailsPreviewPageModel(MiniShopMeService miniShopMeServer)
        {
            _miniShopMeServer = miniShopMeServer;

            #region 绑定方法
            ReturnCommand = new Command(Return);
            MoreCommand = new Command(More);

            // The popup starts hidden; these assignments raise no notification because both fields
            // already default to false.
            isBouncedLayout = false;
            isAshesShadow = false;

            ConfirmCommand = new Command(Confirm);
            CancelCommand = new Command(Cancel);
            #endregion

        }

        public override void Init(object initData)
        {
            base.Init(initData);
            // Runs on a thread-pool thread and blocks it for 2000 ms, so the busy indicator shows
            // for about two seconds however long the data setup takes.
            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
            {
                ShowBusyIndicator("加载中...");
                System.Threading.Thread.Sleep(2000);
                HideBusyIndicator();
            });
            // Handles initData alongside the indicator task; both are started together and nothing
            // orders them against each other.
            System.Threading.Tasks.Task task2 = new System.Threading.Tasks.Task(() =>
            {
                // as yields null when initData is not a MiniShopDetailsInfo, and then the web view
                // and title are left unset.
                minishop = initData as MiniShopDetailsInfo;

                if (minishop != null && minishop.sharableUrl != "")
                {
                    // The URL is copied to a local so the main-thread callback uses the value read
                    // here.
                    var sharableUrl = minishop.sharableUrl;
                    // The properties bound to the web view and title are set on the UI thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MiniShopHSource = sharableUrl;
                        TitleNameText = "我的微店";
                    });
                 
                }
            });
            task.Start();
            task2.Start();
            // Runs at once on the calling thread; neither task is awaited.
            CheckTelPermisson();
        }

        #region 返回事件
        void Return()
        {
			CoreMethods.PopPageModel(false, true);
        }
        #endregion

        #region 分享
        /// <summary>
        /// Opens the share popup only when the network check passes, the service returns a result
        /// with IsShareBool true and minishop is loaded. A false flag shows a toast instead, and a
        /// null result or no network does nothing.
        /// </summary>
        private async void More()
        {
            var networkAccess = await CheckNetWork(true);
            if (networkAccess)
            {
                var result = await _miniShopMeServer.GetIsSharBool();
                if (result != null)
                {
                    if (result.IsShareBool)
                    {
                        if (minishop != null)
                        {
                            isAshesShadow = true;
                            isBouncedLayout = true;
                        }
                    }
                    else
                    {
                        ShowToactIndicator("您没有分享权限!");
                    }
                }
            }
        }
        #endregion
        #region 确定
        /// <summary>
        /// Repeats the network check and service call, then hides the popup if a result came back
        /// and minishop is set. IsShareBool is not read here, and with no network or a null result
        /// the popup stays open.
        /// </summary>
        private async void Confirm()
        {
            var networkAccess = await CheckNetWork(true);
            if (networkAccess)
            {
                var result = await _miniShopMeServer.GetIsSharBool();
                if (result != null)
                {
                    if (minishop != null)
                    {
                        isAshesShadow = false;
                        isBouncedLayout = false;
                    }
                }
            }

        }
        #endregion

        #region 点击取消隐藏
        /// <summary>
        /// Hides the popup directly, with no network or service call.
        /// </summary>
        private void Cancel()
        {
            isAshesShadow = false;
            isBouncedLayout = false;
        }
        #endregion


    }
}
