/*
 * Builds a client-search page entirely in code: a custom orange top bar with a search-type picker,
 * search entry, clear icon and cancel label, then a gray build-type strip, a history heading, a
 * history list and a clear-history button. Most behaviour lives in SearchClientPageModel and is
 * reached through bindings to property and command names on the BindingContext. A few handlers
 * call ViewModel.Search or ViewModel.HistorySearch directly. The constructor's order matters: the
 * shared gesture recognizer must exist before the top bar is built, and the list and clear button
 * must be created before the layout places them.
 */
using System;
using System.Collections.Generic;
using FreshMvvm;
using Xamarin.Forms;
using Acr.UserDialogs;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.ClientSource;
using Xamarin.Forms.PlatformConfiguration;

using FenviVex.Services;

namespace FenviVex.Pages.ClientSource
{
    public class SearchClientPage : BaseContentPage
    {
        public SearchClientPage()
        {
            // The page draws its own bar in SetCoustomNavBar, so the platform navigation bar is
            // hidden to avoid showing two bars.
            NavigationPage.SetHasNavigationBar(this, false);
            // One recognizer is shared by the type label, the arrow image and the row that holds
            // them, so a tap on any of them runs the same bound DoChaceTypeImgVGerCommand. It is
            // created here because SetCoustomNavBar attaches it and runs later, inside
            // SetLayoutWithCtrls.
            DoChaceTypeImgVGer = new Xamarin.Forms.TapGestureRecognizer();
            DoChaceTypeImgVGer.SetBinding(TapGestureRecognizer.CommandProperty, "DoChaceTypeImgVGerCommand");
            this.Title = "搜索客源";
            // InitCtrlsForThisView must come before SetLayoutWithCtrls; otherwise ShowHistoryLisV
            // and DoClearHisLab would still be null when the layout adds them as children.
            InitCtrlsForThisView();
            this.SetBindingForThisCtrls();
            this.SetLayoutWithCtrls();
            // RootStackL is assigned at the end of SetLayoutWithCtrls, so it is only ready to use
            // as Content at this point.
            this.Content = this.RootStackL;
        }


        /// <summary>
        /// Returns the finished top bar. As a side effect it assigns TopSearchBar,
        /// _ShowSearchTypeLab, _DoChaceTypeImgV, _SerechImgV, _CleanImgV and _DoCancelLab, and
        /// later code relies on those fields.
        /// </summary>
        private StackLayout SetCoustomNavBar()
        {

            //输入搜索
            TopSearchBar = new EntryExt
            {

                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入客户姓名或电话搜索",
                WidthRequest = 120,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf")

            };
            // Submitting a search is wired differently per platform. iOS uses the Entry's
            // Completed event, and other platforms use EntryExt's SearchPressed event through
            // Search_Droid. Both paths end in ViewModel.Search.
            if (Device.RuntimePlatform == "iOS")
            {
                TopSearchBar.Completed += TopSearchBar_Completed;
            }
            else
            {
                TopSearchBar.SearchPressed += this.Search_Droid;
            }
            // Entry.Text binds two-way by default, so TopSearchBarText in the page model always
            // holds what the user typed and Search can read the query from there.
            TopSearchBar.SetBinding(Entry.TextProperty, "TopSearchBarText");
            // Clear-icon visibility is set in two places: here from the typed text, and through
            // the IsShowCleanImgV binding further down.
            TopSearchBar.TextChanged += TopSearchBar_TextChanged;


            Image _LeftImgV = new Image { Source = "left.png", HeightRequest = 32, Aspect = Aspect.AspectFill };
            Image _MoreImgV = new Image { Source = "right.png", HeightRequest = 32, Aspect = Aspect.AspectFill }; ;

            //提示搜索类型Lab
            _ShowSearchTypeLab = new Label
            {
                Margin = new Thickness(5, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 13,
                LineBreakMode = LineBreakMode.NoWrap
            };
            _ShowSearchTypeLab.SetBinding(Label.TextProperty, "TopSearchTypeStr");
            _ShowSearchTypeLab.GestureRecognizers.Add(DoChaceTypeImgVGer);

            _DoChaceTypeImgV = new Image { Source = "pullImgV", Aspect = Aspect.AspectFit, WidthRequest = 15, HeightRequest = 15, };
            // The arrow's rotation comes from ImgVRotation, which lets the page model turn the
            // arrow whenever it changes that value.
            _DoChaceTypeImgV.SetBinding(Image.RotationProperty, "ImgVRotation");
            _DoChaceTypeImgV.GestureRecognizers.Add(DoChaceTypeImgVGer);

            StackLayout _DoChaceType = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10
            };
            _DoChaceType.Children.Add(_ShowSearchTypeLab);
            _DoChaceType.Children.Add(_DoChaceTypeImgV);
            // _DoType is the same object as _DoChaceType, so the shared recognizer is now attached
            // to the row as well as to both of its children.
            StackLayout _DoType = _DoChaceType;
            _DoType.GestureRecognizers.Add(DoChaceTypeImgVGer);

            var TopSearchVertLine = UIFactory.CreateVertLine();

            _SerechImgV = new Image { Source = "topSearch", Aspect = Aspect.AspectFit, WidthRequest = 20, HeightRequest = 22 };
            var _SearchTagGer = new TapGestureRecognizer();
            // The search icon uses a plain Tapped handler rather than a bound command, and it ends
            // in the same ViewModel.Search as pressing enter.
            _SearchTagGer.Tapped += this.SearchTapGer_Tapped;
            this._SerechImgV.GestureRecognizers.Add(_SearchTagGer);


            this._CleanImgV = new Image { Source = "deleteImage.png", Aspect = Aspect.AspectFit, WidthRequest = 20, HeightRequest = 20, HorizontalOptions = LayoutOptions.End };
            var _CleanTagGer = new TapGestureRecognizer();
            _CleanTagGer.SetBinding(TapGestureRecognizer.CommandProperty, "CleanImgVGerCommand");
            this._CleanImgV.GestureRecognizers.Add(_CleanTagGer);
            this._CleanImgV.SetBinding(Image.IsVisibleProperty, "IsShowCleanImgV");

            StackLayout _SerachBarLayoutSL = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10,
                Padding = new Thickness(10, 5, 10, 5),
                Children =
                {
                    _DoType,
                    TopSearchVertLine,
                    this._SerechImgV,
                    TopSearchBar,
                    this._CleanImgV
                },
                BackgroundColor = Color.White,
                HeightRequest = 30
            };

            // On iOS the spacing is replaced by UIFactory.SetOppositeValue(10), and the padding
            // shrinks from 10 to 2 on each side when the device-type service reports
            // "IPHONE_SIZE_4.0".
            if (Device.RuntimePlatform == "iOS")
            {
                _SerachBarLayoutSL.Spacing = UIFactory.SetOppositeValue(10);
                // The service is resolved from the FreshIOC container, so IDeviceTypServer must be
                // registered there before this page is built on iOS.
                var DeviceTypSer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var SizeStr = DeviceTypSer.GetDeviceTypeStrFunc();
                if (SizeStr == "IPHONE_SIZE_4.0")
                {
                    _SerachBarLayoutSL.Padding = new Thickness(2, 5, 2, 5);
                }
            }

            //取消
            _DoCancelLab = new Label
            {
                Text = "取消",
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.FromHex("#ffffff"),
                FontSize = 13,
                LineBreakMode = LineBreakMode.NoWrap
            };

            TapGestureRecognizer __CancelG = new TapGestureRecognizer();
            // Cancel is fully handled by the bound CancelGerCommand; the page itself does nothing
            // on cancel.
            __CancelG.SetBinding(TapGestureRecognizer.CommandProperty, "CancelGerCommand");
            this._DoCancelLab.GestureRecognizers.Add(__CancelG);


            StackLayout mainLayoutSL = new StackLayout
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    _LeftImgV,
                    _SerachBarLayoutSL,
                    _MoreImgV
                }
            };

            // The top padding stays 21 unless the iOS device type is "IPHONE_SIZE_5.8", in which
            // case it becomes 44. Only the top inset changes; the 15/10 side and bottom values
            // stay the same.
            double TopPadding = 21;
            if (Device.RuntimePlatform == "iOS")
            {
                var DeviceTypSer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                var SizeStr = DeviceTypSer.GetDeviceTypeStrFunc();
                if (SizeStr == "IPHONE_SIZE_5.8")
                {
                    TopPadding = 44;
                }

            }


            //添加顶部搜索工具栏
            StackLayout CoustomNavToolBarS = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, TopPadding, 15, 10), //这是为了适应 X系列 的导航栏,适配X系列手机的刘海
                BackgroundColor = Color.FromHex("#ffa509"),
                HeightRequest = 33,
                Children =
                {
                    mainLayoutSL,
                    _DoCancelLab
                }

            };

            return CoustomNavToolBarS;

        }


        /// <summary>
        /// Shared tap recognizer for the search-type selector, used by three views built in
        /// SetCoustomNavBar.
        /// </summary>
        Xamarin.Forms.TapGestureRecognizer DoChaceTypeImgVGer;

        private StackLayout _RootStackL;
        /// <summary>
        /// Like the other wrapped properties below, this one raises OnPropertyChanged only when
        /// object.Equals finds the new value different, so assigning the same layout twice raises
        /// no notification.
        /// </summary>
        private StackLayout RootStackL
        {
            get
            {
                return this._RootStackL;
            }
            set
            {
                if (object.Equals(this._RootStackL, value))
                {
                    return;
                }
                this._RootStackL = value;
                this.OnPropertyChanged("RootStackL");
            }
        }



        private EntryExt _TopSearchBar;
        public EntryExt TopSearchBar
        {
            get
            {
                return this._TopSearchBar;
            }
            set
            {
                if (object.Equals(this._TopSearchBar, value))
                {
                    return;
                }
                this._TopSearchBar = value;
                this.OnPropertyChanged("TopSearchBar");
            }
        }

        /// <summary>
        /// Example: deleting the last character gives "" and hides the clear icon; typing "a", or
        /// even a single space, shows it. A null NewTextValue is not equal to "", so it also shows
        /// the icon.
        /// </summary>
        void TopSearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue == "")
            {
                this._CleanImgV.IsVisible = false;
            }
            else
            {
                this._CleanImgV.IsVisible = true;
            }

        }

        //取消Lab
        public Label _DoCancelLab;
        /// <summary>
        /// Reads ViewModel on each tap, so the BindingContext must already be a
        /// SearchClientPageModel by then.
        /// </summary>
        private void SearchTapGer_Tapped(object sender, EventArgs e)
        {
            this.ViewModel.Search();
        }

        private Image _CleanImgV;



        //搜索类型Lab
        public Label _ShowSearchTypeLab;
        private Image _DoChaceTypeImgV;

        private Image _SerechImgV;


        private Image _ScannerImgV;
        private ListView _ShowHistoryLisV;
        public ListView ShowHistoryLisV
        {
            get
            {
                return this._ShowHistoryLisV;
            }
            set
            {
                if (object.Equals(this._ShowHistoryLisV, value))
                {
                    return;
                }
                this._ShowHistoryLisV = value;
                this.OnPropertyChanged("ShowHistoryLisV");
            }
        }

        private Label _DoHotSearchItemLab;
        public Label DoHotSearchItemLab
        {
            get
            {
                return this._DoHotSearchItemLab;
            }
            set
            {
                if (object.Equals(this._DoHotSearchItemLab, value))
                {
                    return;
                }
                this._DoHotSearchItemLab = value;
                this.OnPropertyChanged("DoHotSearchItemLab");
            }
        }
        private Label _DoClearHisLab;
        public Label DoClearHisLab
        {
            get
            {
                return this._DoClearHisLab;
            }
            set
            {
                if (object.Equals(this._DoClearHisLab, value))
                {
                    return;
                }
                this._DoClearHisLab = value;
                this.OnPropertyChanged("DoClearHisLab");
            }
        }



        /// <summary>
        /// Evaluates to null when the BindingContext is unset or of another type. Every handler
        /// that calls through it would then throw, so the page assumes FreshMvvm has bound its page
        /// model first.
        /// </summary>
        public SearchClientPageModel ViewModel => BindingContext as SearchClientPageModel;
        void InitCtrlsForThisView()
        {
            // The history list has fixed 45-point rows, no pull-to-refresh and no separators, and
            // each item is drawn by ClientSearchSrceListCell.
            ShowHistoryLisV = UIFactory.BuildListView();
            _ShowHistoryLisV.RowHeight = 45;
            _ShowHistoryLisV.HasUnevenRows = false;
            _ShowHistoryLisV.Margin = new Thickness(15, 0, 0, 0);
            _ShowHistoryLisV.IsPullToRefreshEnabled = false;
            _ShowHistoryLisV.VerticalOptions = LayoutOptions.Start;
            _ShowHistoryLisV.SeparatorVisibility = SeparatorVisibility.None;
            _ShowHistoryLisV.ItemTemplate = new DataTemplate(typeof(ClientSearchSrceListCell));
            _ShowHistoryLisV.SetBinding(Xamarin.Forms.ListView.ItemsSourceProperty, "ShowHistoryLisDatas");
            _ShowHistoryLisV.ItemTapped += ShowHistoryLisV_ItemTapped;
            // Height is bound two-way to ListVHeight so the page model controls how tall the list
            // is, and the list's own height request can flow back to it.
            _ShowHistoryLisV.SetBinding(Xamarin.Forms.ListView.HeightRequestProperty, "ListVHeight",BindingMode.TwoWay);
           

            // The clear-history button is a Label with a bound tap command, DoClearHisLabGerComm,
            // and is shown or hidden through IsShowCleanItem.
            DoClearHisLab = new Label
            {

                WidthRequest = 168,
                HeightRequest = 35,
                Margin = new Thickness(0, 10, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#ffa509"),
                TextColor = Color.FromHex("#ffffff"),
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text="清空历史记录",
                
            };
            TapGestureRecognizer DoClearHisLabTag = new TapGestureRecognizer();
            DoClearHisLabTag.SetBinding(TapGestureRecognizer.CommandProperty, "DoClearHisLabGerComm");
            this.DoClearHisLab.GestureRecognizers.Add(DoClearHisLabTag);
            DoClearHisLab.SetBinding(Label.IsVisibleProperty, "IsShowCleanItem");
        }



        /*历史搜索*/
        //点击历史搜索
        private void ShowHistoryLisV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The cast uses "as", so an item that is not a Search_ClietnItemsModel gives null and
            // the next statement throws. The request repeats the tapped entry's text as
            // likeCondition, uses its TradeType both as a one-element list and as typeNum, and
            // takes typeStr from the type currently shown in the top bar.
            var SelectModel = e.Item as Search_ClietnItemsModel;
            var SendModel = new SendParameterModel_ClientSour
            {

                likeCondition = SelectModel.HisSearchItemSre,
                listTradeType = new List<int?>() { SelectModel.TradeType },
                sortFlag = true,
                typeNum = SelectModel.TradeType,
                typeStr = this.ViewModel.TopSearchTypeStr,

            };

            // HistorySearch receives the filled request directly instead of reading
            // TopSearchBarText, so tapping a history row does not depend on what is in the entry.
            this.ViewModel.HistorySearch(SendModel);
        }

        private void TopSearchBar_Completed(object sender, EventArgs e)
        {
            this.ViewModel.Search();
        }

        /// <summary>
        /// This takes no arguments, which matches how SearchPressed is subscribed in
        /// SetCoustomNavBar.
        /// </summary>
        public void Search_Droid()
        {
            this.ViewModel.Search();
        }


        #region SetBindingForThisCtrls
        public void SetBindingForThisCtrls()
        {


        }
        #endregion


        #region 为界面上控件排版
        /// <summary>
        /// Stacks, with no spacing: the top bar, a gray 35-point strip showing BuildTypeStr, the
        /// "历史搜索" heading (visible per HistoryVisible), the history list and the clear button.
        /// </summary>
        private void SetLayoutWithCtrls()
        {
            var ClientLevelLineT = UIFactory.CreateHorLine();
            ClientLevelLineT.HeightRequest = 10;

            /*/-历史搜索-*/
            var HistoryLevelLab = new Label();
            HistoryLevelLab.Text = "历史搜索";
            HistoryLevelLab.Margin = new Thickness(15, 10, 0, 0);
            HistoryLevelLab.TextColor = Color.FromHex("#333333");
            HistoryLevelLab.FontSize = 14;
            HistoryLevelLab.SetBinding(Label.IsVisibleProperty, "HistoryVisible");

            var BuildTypeLab = new Label()
            {
                Margin = new Thickness(15, 0, 0, 0),
                FontSize = 12,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var TopSerachS = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HeightRequest = 35,
                Margin = new Thickness(0, 0, 0, 0),
                Children =
                {
                    BuildTypeLab,

                }
            };
            BuildTypeLab.SetBinding(Label.TextProperty, "BuildTypeStr");

            // SetCoustomNavBar is called here, so TopSearchBar gets assigned during layout, before
            // OnAppearing uses it.
            StackLayout mainStack = new StackLayout
            {
                Spacing = 0,
                Children = { 
                    this.SetCoustomNavBar(),
                    TopSerachS,
                    HistoryLevelLab,
                    ShowHistoryLisV,
                    DoClearHisLab,
                }
            };

            // Assigning RootStackL only stores the layout; the constructor then makes it the page
            // Content.
            this.RootStackL = mainStack;
        }



        #endregion



        private void Control_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        /// <summary>
        /// Puts the cursor in the search entry each time the page appears. TopSearchBar is always
        /// set by then because the constructor builds the top bar.
        /// </summary>
        protected override void OnAppearing()
        {
            this.TopSearchBar.Focus();
        }
    }
}
