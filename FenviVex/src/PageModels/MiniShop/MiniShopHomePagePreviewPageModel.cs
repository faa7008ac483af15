/*
 * Drives a page that shows a shop in a web view and offers a share pop-up over a grey shadow. Init
 * reads an InfoTag from initData, builds the web source URL from its shopUrl and tag, and sets the
 * title on the main thread, while a second task shows a busy indicator for a fixed two seconds.
 * More checks the network, asks the service whether sharing is allowed and, if so, raises both
 * pop-up flags. Confirm and Cancel lower them again. Every property setter raises change
 * notification only when the new value differs from the stored one.
 */
using FFImageLoading.Forms;
using FenviVex.Common;
using FenviVex.Services.MiniShop;
using Plugin.Connectivity;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenviVex.PageModels.MiniShop
{
    public class MiniShopHomePagePreviewPageModel : BasePageModel
    {
        /// <summary>
        /// Used by More and Confirm to fetch the ShareBool result. Each tap makes a fresh call,
        /// with no caching.
        /// </summary>
        private MiniShopMeService _miniShopMeServer;

        private WebViewSource _miniShopHSource;
        /// <summary>
        /// 根头部 URL
        /// </summary>
        public WebViewSource MiniShopHSource
        {
            get { return _miniShopHSource; }
            set
            {
                if (object.Equals(_miniShopHSource, value))
                {
                    return;
                }
                _miniShopHSource = value;
                RaisePropertyChanged(() => MiniShopHSource);
            }
        }
        //  ———————————————————————————————————————————————
        private Command _returnCommand;

        public Command ReturnCommand
        {
            get { return _returnCommand; }
            set
            {
                if (object.Equals(_returnCommand, value))
                {
                    return;
                }
                _returnCommand = value;
                RaisePropertyChanged(() => ReturnCommand);
            }
        }
        //  ———————————————————————————————————————————————
        private InfoTag _link;

        /// <summary>
        /// Holds initData cast to InfoTag. It stays null when initData is some other type, which
        /// also makes Confirm leave the pop-up open.
        /// </summary>
        public InfoTag link
        {
            get { return _link; }
            set
            {
                if (object.Equals(_link, value))
                {
                    return;
                }
                _link = value;
                RaisePropertyChanged(() => link);
            }
        }
        /// <summary>
        /// 标题根据你点击页面动态改变
        /// </summary>
        private string _titleNameText;

        /// <summary>
        /// Set only when a shop URL is loaded in Init. Otherwise it stays null.
        /// </summary>
        public string TitleNameText
        {
            get { return _titleNameText; }
            set
            {
                if (string.Equals(_titleNameText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _titleNameText = value;
                RaisePropertyChanged(() => TitleNameText);
            }
        }

        //  ———————————————————————————————————————————————

        private Command _moreCommand;

        public Command MoreCommand
        {
            get { return _moreCommand; }
            set
            {
                if (object.Equals(_moreCommand, value))
                {
                    return;
                }
                _moreCommand = value;
                RaisePropertyChanged(() => MoreCommand);
            }
        }
        /// <summary>
        /// Always switched together with isAshesShadow: both become true in More and both become
        /// false in Confirm or Cancel.
        /// </summary>
        private bool _isBouncedLayout;

        public bool isBouncedLayout
        {
            get { return _isBouncedLayout; }
            set
            {
                if (_isBouncedLayout == value)
                {
                    return;
                }
                _isBouncedLayout = value;
                RaisePropertyChanged(() => isBouncedLayout);
            }
        }
        private bool _isAshesShadow;
        /// <summary>
        /// 控制灰色阴影遮蔽部分（影藏 || 显示）
        /// </summary>
        public bool isAshesShadow
        {
            get { return _isAshesShadow; }
            set
            {
                if (_isAshesShadow == value)
                {
                    return;
                }
                _isAshesShadow = value;
                RaisePropertyChanged(() => isAshesShadow);
            }
        }
        private Command _confirmCommand;

        public Command ConfirmCommand
        {
            get { return _confirmCommand; }
            set
            {
                if (object.Equals(_confirmCommand, value))
                {
                    return;
                }
                _confirmCommand = value;
                RaisePropertyChanged(() => ConfirmCommand);
            }
        }
        private Command _cancelCommand;

        public Command CancelCommand
        {
            get { return _cancelCommand; }
            set
            {
                if (object.Equals(_cancelCommand, value))
                {
                    return;
                }
                _cancelCommand = value;
                RaisePropertyChanged(() => CancelCommand);
            }
        }
        /// <summary>
        /// Both flags start false, so the pop-up and shadow are hidden until More succeeds.
        /// </summary>
        public MiniShopHomePagePreviewPageModel(MiniShopMeService miniShopMeServer)
        {
            _miniShopMeServer = miniShopMeServer;
            ReturnCommand = new Command(Return);
            MoreCommand = new Command(More);
            isBouncedLayout = false;
            isAshesShadow = false;
            ConfirmCommand = new Command(Confirm);
            CancelCommand = new Command(Cancel);
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Created here but only started below. The indicator hides after a fixed two seconds
            // whether or not the web page has loaded, and Sleep holds a pool thread for that whole
            // time.
            Task taskHide = new Task(() =>
            {
                ShowBusyIndicator("加载中...");
                System.Threading.Thread.Sleep(2000);
                HideBusyIndicator();
            });
            // This starts alongside taskHide with no ordering between the two. link is set from a
            // background thread; the source and title are set on the main thread.
            Task task1 = new Task(() =>
            {
                //link 初始化
                link = initData as InfoTag;
                // Skips loading when initData was not an InfoTag or when shopUrl is the empty
                // string. For strings, != compares contents, not references.
                if (link != null && "" != link.info.shopUrl)
                {
                    //Store Page => 加载微店
                    string shopSource = link.info.shopUrl + "&activeId=" + link.tag ?? "";
                    // Because + binds tighter than ??, the ?? applies to the whole concatenated
                    // string. For example, shopUrl "a?b=1" with tag 7 gives "a?b=1&activeId=7".
                    // The string is assigned to a WebViewSource through Xamarin.Forms' implicit
                    // conversion to a URL source, so it must happen on the main thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MiniShopHSource = shopSource;
                        //Loc Bradge => 我的微店
                        TitleNameText = "我的微店";
                    });
                }
            });
            taskHide.Start();
            task1.Start();
        }
        /// <summary>
        /// 返回
        /// </summary>
        public void Return()
        {
            // Leaves this page by popping its page model from the navigation stack.
            CoreMethods.PopPageModel(false, true);
        }

        //当点击了更多时我里层需要去拉起您再分享下面跳出来的东西
        private async void More()
        {
            // When CheckNetWork reports no connection, More does nothing further here.
            var isInternet = await CheckNetWork(true);
            if (isInternet)
            {
                ShareBool sb = await _miniShopMeServer.GetIsSharBool();
                // A null ShareBool ends the tap silently, with neither the pop-up nor a toast.
                if (sb != null)
                {
                    if (sb.IsShareBool)
                    {
                        isAshesShadow = true;
                        isBouncedLayout = true;
                    }
                    else
                    {
                        // Sharing is not allowed, so the flags stay false and only a toast is
                        // shown.
                        ShowToactIndicator("您没有分享权限!");
                    }
                }
            }
        }
        //当你点击分享按钮时关闭分享弹出框
        private async void Confirm()
        {
            var isInternet = await CheckNetWork(true);
            if (isInternet)
            {
                // The result is only checked for null and its IsShareBool value is not read. The
                // pop-up closes only when the fetch returns something and link is set. Otherwise,
                // including when offline, it stays open.
                ShareBool sb = await _miniShopMeServer.GetIsSharBool();
                if (sb != null)
                {
                    if (link != null)
                    {
                        isAshesShadow = false;
                        isBouncedLayout = false;
                    }
                }
            }
        }
        //当你点击分享按钮{第三方分享取消关闭}
        private void Cancel()
        {
            // Unlike Confirm, Cancel closes the pop-up at once with no network call or other
            // condition.
            isAshesShadow = false;
            isBouncedLayout = false;
        }
    }
}
