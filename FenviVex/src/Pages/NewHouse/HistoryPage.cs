/*
 * Builds a history screen in code, bound to a HistoryPageModel. It has a custom orange header with
 * a tap-only search bar and a back image, a horizontally scrolling category strip, a paged history
 * ListView with a loading footer, and an empty-state panel. The constructor wires the bindings and
 * events, then calls InitCtrls before SetLayouts, because the layout step places the controls that
 * InitCtrls creates. Data, visibility and commands come from binding paths on the BindingContext.
 * The page itself only forwards category taps and asks the view model for the next page when the
 * last loaded item appears.
 */
using System.Linq;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Models;
using FenviVex.PageModels.NewHouse;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.Pages.NewHouse
{
    /// <summary>
    /// Page whose content is built in code rather than markup; its behaviour depends on the
    /// BindingContext exposing the bound paths named below.
    /// </summary>
    public class HistoryPage : BaseContentPage
    {

        /// <summary>
        /// Category strip built in the constructor; its taps go to _control_ItemTapped.
        /// </summary>
        private HistoryCateGoryControl _control;
　　    private NoBottomLineEntry _TopSearchBar;
        private Image _SerechImgV;
        private Image _ScannerImgV;
        /// <summary>
        /// The setter returns early when Equals finds the same instance, so change notification
        /// fires only on a real replacement; the other control properties below follow the same
        /// pattern.
        /// </summary>
        public NoBottomLineEntry TopSearchBar
        {
            get { return _TopSearchBar; }
            set
            {
                if (Equals(_TopSearchBar, value))
                    return;
                _TopSearchBar = value;
                OnPropertyChanged("TopSearchBar");
            }
        }
        private TapGestureRecognizer ScannTapGer;  
　　   
　　     private Image _nullListImage;
        public Image nullListImage
        {
            get { return _nullListImage; }
            set
            {
                if (Equals(_nullListImage, value))
                    return;
                _nullListImage = value;
                OnPropertyChanged("nullListImage");
            }
        }

           private Label _nullListLabel;
        public Label nullListLabel
        {
            get { return _nullListLabel; }
            set
            {
                if (Equals(_nullListLabel, value))
                    return;
                _nullListLabel = value;
                OnPropertyChanged("nullListLabel");
            }
        }
           private Label _nullListLabelT;
        public Label nullListLabelT
        {
            get { return _nullListLabelT; }
            set
            {
                if (Equals(_nullListLabelT, value))
                    return;
                _nullListLabelT = value;
                OnPropertyChanged("nullListLabelT");
            }
        }
           private Label _DeclarationBtn;
        public Label DeclarationBtn
        {
            get { return _DeclarationBtn; }
            set
            {
                if (Equals(_DeclarationBtn, value))
                    return;
                _DeclarationBtn = value;
                OnPropertyChanged("DeclarationBtn");
            }
        }
           private StackLayout _DeclarationBtnLayout;
        public StackLayout DeclarationBtnLayout
        {
            get { return _DeclarationBtnLayout; }
            set
            {
                if (Equals(_DeclarationBtnLayout, value))
                    return;
                _DeclarationBtnLayout = value;
                OnPropertyChanged("DeclarationBtnLayout");
            }
        }
           private StackLayout _nullLayout;
        public StackLayout nullLayout
        {
            get { return _nullLayout; }
            set
            {
                if (Equals(_nullLayout, value))
                    return;
                _nullLayout = value;
                OnPropertyChanged("nullLayout");
            }
        }

/// <summary>
/// Casts the BindingContext with as, so it is null until a HistoryPageModel is assigned; the event
/// handlers below dereference it without a check.
/// </summary>
　　     public HistoryPageModel ViewModel
        {
            get { return BindingContext as HistoryPageModel; }
        }
        
        
/// <summary>
/// Virtual so a subclass can supply a different placeholder for the header's search entry.
/// </summary>
　　     protected virtual string GetSearchText()
        {
            return "请输入楼盘名称或客户电话进行搜索";
        }
        /// <summary>
        /// Returns the header row: the back image on the left and, on the right, a grid holding the
        /// rounded search bar with a transparent tap overlay.
        /// </summary>
        private  StackLayout SetCoustomNavBar()
        {


              this._SerechImgV = new Image() {Source = "topSearch", WidthRequest = 20, HeightRequest = 22, Aspect = Aspect.AspectFit };

            // The entry is disabled, so it never takes focus or typing; it only shows the
            // placeholder, and taps are handled by the overlay added further down.
            TopSearchBar = new NoBottomLineEntry()
            {
                IsEnabled = false,
                Placeholder =GetSearchText(),
                HorizontalTextAlignment =TextAlignment.Start,
                 HorizontalOptions=LayoutOptions.FillAndExpand,
                 VerticalOptions=LayoutOptions.CenterAndExpand,
                 FontSize=11,
                 TextColor=Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf")
            };

            // Hidden and given no Source, so it only reserves a slot in the bar's row.
            this._ScannerImgV = new Image() { IsVisible=false,Aspect = Aspect.AspectFit, WidthRequest = 20, HeightRequest = 22 };
            
            // The same image is placed on both sides of the white bar; the right copy is rotated
            // 180 degrees so the two ends mirror each other.
            Image img2 = new Image() { Source = "left.png",HeightRequest=32,Aspect=Aspect.AspectFill};
            Image img = new Image() { Source = "left.png", HeightRequest = 32, Rotation = 180, Aspect = Aspect.Fill };

            StackLayout SearchBarStackL = new StackLayout() { VerticalOptions = LayoutOptions.Center, Children = { TopSearchBar } };
            StackLayout s1 = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10,
                Padding = new Thickness(15, 5, 15, 5),
                Children = { _SerechImgV, SearchBarStackL, _ScannerImgV },
                BackgroundColor = Color.White,
                HeightRequest = 30
            };
            // Bound to SearchBarStackLGerCommand, but attached to the BoxView rather than the
            // disabled entry.
            TapGestureRecognizer searchBarTap = new TapGestureRecognizer();
            searchBarTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SearchBarStackLGerCommand"));
            StackLayout s = new StackLayout() { HeightRequest = 30, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Horizontal, Spacing = 0, Children = { img2, s1, img } };

            Image img1 = new Image() { Source = "returnPreviou.png" };
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("goBackImgVLGerCommand"));
            img1.GestureRecognizers.Add(tap);
            Grid grid = new Grid() { HorizontalOptions = LayoutOptions.FillAndExpand };
            // The BoxView goes into the same cell (0,0) after the bar, so it is drawn on top and
            // receives the taps meant for the search bar.
            grid.Children.Add(s, 0, 0);
            BoxView box = new BoxView() { VerticalOptions=LayoutOptions.Fill,HorizontalOptions=LayoutOptions.FillAndExpand};
            grid.Children.Add(box, 0, 0);
            box.GestureRecognizers.Add(searchBarTap);
            // Top padding of the header; it stays 21 unless the branch below changes it.
            int topWithStatusBar = 21;
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Resolved from the FreshIOC container at build time, so an implementation must be
                // registered before this page is created on iOS.
                IDeviceTypServer IDeviceT = FreshMvvm.FreshIOC.Container.Resolve<IDeviceTypServer>();

                string deviceType = IDeviceT.GetDeviceTypeStrFunc();
                // Only this exact type string raises the padding to 45; any other string, and
                // every non-iOS platform, keeps 21.
                if (deviceType == "IPHONE_SIZE_5.8")
                {
                    topWithStatusBar = 45;
                }
            }
            StackLayout s2 = new StackLayout() { BackgroundColor = Color.FromHex("#ffa509"), Padding = new Thickness(15, topWithStatusBar, 15, 10), Spacing = 15, Orientation = StackOrientation.Horizontal, HeightRequest = 33, Children = { img1,  grid } };
            return s2;


        }
        /// <summary>
        /// Hides the system navigation bar, because the custom header replaces it.
        /// </summary>
        public HistoryPage()
        {
            Title = "历史报单";
            BackgroundColor = Color.White;
            NavigationPage.SetHasNavigationBar(this, false);
            // ItemsSource, pull-to-refresh and visibility are all bound, so the view model decides
            // both the content and whether this list or the empty panel is shown.
            ListView HistoryList = UIFactory.BuildListView();
            HistoryList.ItemTemplate = new DataTemplate(typeof(ReportHistoryCell));
            HistoryList.SetBinding(ListView.ItemsSourceProperty, new Binding("HistoryList"));
            HistoryList.SetBinding(ListView.RefreshCommandProperty, new Binding("RefreshCommand"));
            HistoryList.SetBinding(ListView.IsRefreshingProperty, new Binding("IsRefresh"));
            HistoryList.SetBinding(IsVisibleProperty,"isHistoryList");
            // Drives paging; see HistoryList_ItemAppearing.
            HistoryList.ItemAppearing += HistoryList_ItemAppearing;
            HistoryList.Footer = SetFooter();

            _control = new HistoryCateGoryControl();
            _control.SetBinding(HistoryCateGoryControl.ItemsSourceProperty, new Binding("CategoryList"));
            _control.ItemTapped += _control_ItemTapped;
// InitCtrls has to come first: SetLayouts reads DeclarationBtn and the empty-state images and
// labels, and nullLayout must exist before it is added to main.
InitCtrls();
            SetLayouts();

            var main = new StackLayout()
            {
                Spacing=0             
            };
            main.Children.Add(this.SetCoustomNavBar());
            // The horizontal ScrollView lets the category strip overflow the screen width; the
            // right margin keeps a 22-unit gap at its end.
            main.Children.Add(new ScrollView() { Content = _control, Orientation =ScrollOrientation.Horizontal,Margin=new Thickness(0,0,22,0) });
            main.Children.Add(HistoryList);
            // The list and nullLayout are stacked together; their bound visibility flags decide
            // which of them appears.
            main.Children.Add(nullLayout);
            Content = main;
            

        }
        /// <summary>
        /// Creates the empty-state image, labels and button label. The literal Text values are
        /// replaced by the bound properties once a binding context supplies them.
        /// </summary>
        public void InitCtrls()
        {
          nullListImage=  new Image() { HeightRequest = 182, WidthRequest = 205,HorizontalOptions=LayoutOptions.Center,VerticalOptions=LayoutOptions.Start,Aspect=Aspect.AspectFit, Source = "declarationnull.png" };
            // On iOS the image sits 100 units from the top; on other platforms it sits 60 units
            // down.
            if (Device.RuntimePlatform == Device.iOS)
            {
                nullListImage.Margin=new Thickness(0,100,0,30);
            }
            else
            {
                nullListImage.Margin = new Thickness(0, 60,0,30);
             }
            nullListLabel = new Label() { HorizontalOptions = LayoutOptions.FillAndExpand, FontSize = 14, Text = "您暂无任何报单,加油哦!", Margin = new Thickness(0, 0, 0, 14), TextColor = Color.FromHex("#afafaf"), HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.Start };
            nullListLabel.SetBinding(Label.TextProperty, "nullListLabelText");
            nullListLabelT = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                FontSize = 14,
                Text = "功,会有丰厚的佣金奖励哟~",
                Margin = new Thickness(0, 0, 0, 20),
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            nullListLabelT.SetBinding(Label.TextProperty, "nullListLabelTText");
            // The second hint line can be hidden by the view model on its own.
            nullListLabelT.SetBinding(IsVisibleProperty, "isnullListLabelTText");
            DeclarationBtn = new Label() { HorizontalOptions = LayoutOptions.Center, WidthRequest = 125,HeightRequest=35, FontSize = 14, Text = "立即报单", TextColor = Color.FromHex("#ffa509"), BackgroundColor =Color.White, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center  };
            DeclarationBtn.SetBinding(Label.TextProperty, "DeclarationBtnText");
        }
   /// <summary>
   /// Wraps DeclarationBtn in an orange StackLayout with a padding of 1, which draws a thin orange
   /// border around the white label, then groups the empty-state controls.
   /// </summary>
   public void SetLayouts()
        {
             StackLayout DeclarationBtnLayout_ = new StackLayout() { WidthRequest=125, HeightRequest = 35, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start,Padding=new Thickness(1,1,1,1),BackgroundColor=Color.FromHex("#ffa509") };
            DeclarationBtnLayout_.Children.Add(DeclarationBtn);
            DeclarationBtnLayout = DeclarationBtnLayout_;
            TapGestureRecognizer DeclarationBtnLayoutT = new TapGestureRecognizer();
            // The tap is bound on the wrapper rather than the label, so the whole bordered area
            // triggers DeclarationBtnCommand.
            DeclarationBtnLayoutT.SetBinding(TapGestureRecognizer.CommandProperty, "DeclarationBtnCommand");
            DeclarationBtnLayout.GestureRecognizers.Add(DeclarationBtnLayoutT);
            StackLayout nullLayout_ = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing=0,
                Padding = new Thickness(0, 0, 0, 0),
                 Children = { nullListImage, nullListLabel, nullListLabelT, DeclarationBtnLayout }
            };

            nullLayout = nullLayout_;

            // Visible only when the view model's isNullLayout is true.
            nullLayout.SetBinding(IsVisibleProperty, "isNullLayout");
        }
        /// <summary>
        /// Colours the tapped item orange before handing it to the view model; any reset of the
        /// other items is left to Selected.
        /// </summary>
        void _control_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PivotItemModel Model = e.Item as PivotItemModel;
            Model.SelectedColor = Color.FromHex("#ffa509");
            ViewModel.Selected(Model);
        }
        /// <summary>
        /// Static because it reads no page state; its text and visibility come only from
        /// FooterLabel and IsFooterShow on the binding context.
        /// </summary>
        public static StackLayout SetFooter()
        {
            Label l = new Label() { HorizontalOptions = LayoutOptions.Center, FontSize = 12, TextColor = Color.FromHex("#afafaf"), Text = "加载中...", Margin = new Thickness(0, 5, 0, 5) };
            l.SetBinding(Label.TextProperty, new Binding("FooterLabel"));
            StackLayout s = new StackLayout() { Children = { l } };
            s.SetBinding(IsVisibleProperty, new Binding("IsFooterShow"));
            return s;
        }
        /// <summary>
        /// Paging works on a fixed page size of 10 and triggers only when the appearing item has
        /// the same ID as the last loaded item.
        /// </summary>
        void HistoryList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            ReportHistory model = e.Item as ReportHistory;
            if (model.ID == ViewModel.HistoryList.LastOrDefault().ID)
            {
                // A full multiple of 10 means more pages may exist: with 20 items loaded,
                // LoadAllHistory(2) is called. With 23 items the last page was short, so the
                // footer is shown with the no-more text instead.
                if (ViewModel.HistoryList.Count > 0 && ViewModel.HistoryList.Count % 10 == 0)
                {
                    ViewModel.LoadAllHistory(ViewModel.HistoryList.Count / 10);
                }
                else
                {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多";
                }
            }
        }
    }
}
