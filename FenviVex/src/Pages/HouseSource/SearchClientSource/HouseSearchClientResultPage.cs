/*
 * Shows the results of a client search as a Xamarin.Forms page. The page has an orange header with
 * a back area and a search box, a pull-to-refresh list bound to the page model's CustomList, and
 * an empty-result panel. The constructor builds the controls, binds the list to the page model,
 * and then stacks header, list and panel. Submitting a search and scrolling to the last row both
 * call the page model's SysOfAnouncementListData. Tapping the header pops the page, and each row
 * is a CustomDetailCell whose tap runs the item's DetailCommand.
 */
using System;
using System.Linq;
using System.Net.Http;

using FreshMvvm;

using Xamarin.Forms;

using FenviVex.PageModels.HouseSource.SearchClientSource;
using FenviVex.Common;
using FenviVex.Models;
using FFImageLoading.Transformations;
using FFImageLoading;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using FFImageLoading.Work;
using FenviVex.Control;
using FenviVex.Services;

namespace FenviVex.Pages.HouseSource.SearchClientSource
{
    public class HouseSearchClientResultPage : BaseContentPage
    {
        #region MyRegion

        /// <summary>
        /// Reads BindingContext as the page model on every access, so it is null until FreshMvvm
        /// sets the context or when the context has another type; every handler below checks it
        /// before use.
        /// </summary>
        public HouseSearchClientResultPageModel viewModel =>
            BindingContext as HouseSearchClientResultPageModel;

        ListView showSysMassListV;
        /// <summary>
        /// Raises OnPropertyChanged only when a different ListView instance is assigned; InitCtrls
        /// assigns it once.
        /// </summary>
        public ListView ShowSysMassListV
        {
            get { return showSysMassListV; }
            set
            {
                if (object.Equals(showSysMassListV, value))
                    return;
                showSysMassListV = value;
                OnPropertyChanged();
            }
        }

        StackLayout tiplayout;
        /// <summary>
        /// Panel shown when the search finds nothing; its visibility is bound to the model's
        /// TipVisible in InitCtrls.
        /// </summary>
        public StackLayout tipLayout
        {
            get { return tiplayout; }
            set
            {
                if (object.Equals(tiplayout, value))
                    return;
                tiplayout = value;
                OnPropertyChanged();
            }
        }

        EntryExt topSearchBar;
        /// <summary>
        /// The setter is private because only SetCoustomNavBar creates the entry.
        /// </summary>
        public EntryExt TopSearchBar
        {
            get { return topSearchBar; }
            private set
            {
                if (object.Equals(topSearchBar, value))
                    return;
                topSearchBar = value;
                OnPropertyChanged();
            }
        }



       

        #endregion

        public HouseSearchClientResultPage()
        {
            // Must run before the bindings and layout below, which dereference ShowSysMassListV
            // and tipLayout; swapping the order would throw a NullReferenceException.
            InitCtrls();

            // These expression bindings resolve against whatever BindingContext is set later, so
            // the list stays empty until the page model is attached; binding IsRefreshing lets the
            // model end the pull-to-refresh spinner.
            ShowSysMassListV.SetBinding<HouseSearchClientResultPageModel>(ItemsView<Cell>.ItemsSourceProperty, m => m.CustomList);
            ShowSysMassListV.SetBinding<HouseSearchClientResultPageModel>(ListView.RefreshCommandProperty, m => m.SysOfAnouncementListFreshCommand);
            ShowSysMassListV.SetBinding<HouseSearchClientResultPageModel>(ListView.IsRefreshingProperty, m => m.IsRefreshing);
            StackLayout topLayout = new StackLayout()
            {
                Spacing =0,
            };
            // Children are stacked header, list, tip panel, with zero spacing so the header sits
            // flush against the list.
            topLayout.Children.Add(SetCoustomNavBar());
            topLayout.Children.Add(ShowSysMassListV);
            topLayout.Children.Add(tipLayout);
            Content = topLayout;
        }

        //自定义导航栏
        StackLayout SetCoustomNavBar()
        {
            // Back arrow image; the back tap is not attached to this image but to the whole header
            // stack further down.
            Image taleftImg = new Image()
            {
                Source = "return_new.png",
                HeightRequest = 22,
                Aspect = Aspect.AspectFit,
            };

            // leftImg and rightImg flank the white search box inside subSearchStack.
            Image leftImg = new Image()
            {
                Source = "left.png",
                HeightRequest = 32,
                Aspect = Aspect.AspectFill,
            };

            Image rightImg = new Image()
            {
                Source = "right.png",
                HeightRequest = 32,
                Aspect = Aspect.AspectFill
            };
            Image topSearchImg = new Image() { Source = "topSearch", Aspect = Aspect.AspectFit,WidthRequest = 20,HeightRequest = 22 };
            Image clearnImgScan = new Image() { Source = "deleteImage", Aspect = Aspect.AspectFit,WidthRequest = 17,HeightRequest = 17 };

            //点击清空
            TapGestureRecognizer closeGer = new TapGestureRecognizer();
            // Tapping the delete icon empties the entry; because Entry.Text binds two-way by
            // default, this also clears the model's SearchText.
            closeGer.Tapped += CloseGer_Tapped;
            clearnImgScan.GestureRecognizers.Add(closeGer);

            TopSearchBar = new EntryExt()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入客户姓名或电话搜索",
                WidthRequest = 120,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf")
            };

            // iOS reloads on Completed (return key), while other platforms use
            // EntryExt.SearchPressed, whose handler takes no arguments; both run the same reload.
            if (Device.RuntimePlatform == Device.iOS)
            {
                TopSearchBar.Completed += TopSearchBar_Completed;
            }
            else
            {
                TopSearchBar.SearchPressed += Search_Droid;
            }

            // String-path binding, so SearchText must match the model property name exactly or the
            // entry will not reach the model.
            TopSearchBar.SetBinding(Entry.TextProperty, "SearchText");

            StackLayout searvhStack = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10,
                Padding = new Thickness(10, 5, 10, 5),
                Children = { topSearchImg, TopSearchBar, clearnImgScan },
                BackgroundColor = Color.White,
                HeightRequest = 30,
            };

            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS the spacing goes through UIFactory.SetOppositeValue, and the device
                // string must equal "IPHONE_SIZE_4.0" exactly for the horizontal padding to shrink
                // from 10 to 2.
                searvhStack.Spacing = UIFactory.SetOppositeValue(10);
                IDeviceTypServer deviceServer = FreshMvvm.FreshIOC.Container.Resolve<IDeviceTypServer>();
                string devInfo = deviceServer.GetDeviceTypeStrFunc();
                if (devInfo == "IPHONE_SIZE_4.0")
                {
                    searvhStack.Padding = new Thickness(2, 5, 2, 5);
                }
            }

            StackLayout subSearchStack = new StackLayout()
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
            };
            subSearchStack.Children.Add(leftImg);
            subSearchStack.Children.Add(searvhStack);
            subSearchStack.Children.Add(rightImg);


            // Header row: back image on the left, then the search row filling the remaining width.
            StackLayout topButtomStack = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 21, 15, 10),
                BackgroundColor = Color.FromHex("#ffa509"),
                HeightRequest = 33,
                Children = { taleftImg, subSearchStack }
            };

            // The recognizer sits on the whole header stack, so the back action is not limited to
            // the arrow image.
            TapGestureRecognizer tapGer = new TapGestureRecognizer();
            tapGer.Tapped += ReturnTapGer_Tapped;
            topButtomStack.GestureRecognizers.Add(tapGer);
            return topButtomStack;
        }

        void CloseGer_Tapped(object sender, EventArgs e)
        {
            // Setting Text to an empty string also raises the two-way binding, see the recognizer
            // above.
            TopSearchBar.Text = "";
        }

        //安卓搜索框
        async void Search_Droid()
        {
            // A new search always requests page index 0 with true as the second argument, while
            // paging passes false.
            if (viewModel != null)
                await this.viewModel.SysOfAnouncementListData(0, true, "");
        }

        async void TopSearchBar_Completed(object sender, EventArgs e)
        {
            if (viewModel != null)
                await this.viewModel.SysOfAnouncementListData(0, true, "");
           
        }

        private void ReturnTapGer_Tapped(object sender, EventArgs e)
        {
            // Delegates back navigation to FreshMvvm's PopPageModel on the page model.
            if (viewModel != null) //pop
                viewModel.PopPageModel();
        }

        //默认分页每次加载10条
        async void ShowSysMassListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Paging is driven by the last visible row. Example: with 20 items, showing the last
            // one gives 20 % 10 == 0 and requests page 20 / 10 = 2, because pages 0 and 1 are
            // already loaded. With 7 items the footer is hidden. With 23 items the footer shows
            // "没有更多了" (no more).
            if (viewModel == null)
                return;
            var curretnItem = (e.Item as HouseSearchClientResultPageModel.HouseCustomItem);
            // An empty or missing list loads the first page instead of paging.
            if (viewModel.CustomList == null || viewModel.CustomList.Count == 0)
            {
                await this.viewModel.SysOfAnouncementListData(0, false, "");
                return;
            }
                

            // Only the row whose id equals the id of the list's last item triggers the checks
            // below; earlier rows do nothing.
            if (curretnItem.id == viewModel.CustomList.LastOrDefault().id)
            {
                
                if (viewModel.CustomList.Count > 0 && viewModel.CustomList.Count % 10 == 0)
                {
                    await this.viewModel.SysOfAnouncementListData(viewModel.CustomList.Count / 10, false, "");
                }
                else if (this.viewModel.CustomList.Count < 10)
                {
                    this.viewModel.IsFooterShow = false;
                }
                else
                {
                    this.viewModel.IsFooterShow = true;
                    this.viewModel.FooterLabel = "没有更多了";
                }
            }
        }

        void InitCtrls()
        {
            // The list, its footer and their styling come from UIFactory; the list's visibility is
            // bound to the model's ListviewVisible.
            ShowSysMassListV = UIFactory.BuildListView();
            ShowSysMassListV.IsPullToRefreshEnabled = true;
            ShowSysMassListV.Footer = UIFactory.SetFotter();
            // Uneven rows let each cell size to its content, since the detail text can vary in
            // height.
            ShowSysMassListV.HasUnevenRows = true;
            ShowSysMassListV.IsEnabled = true;
            // A new CustomDetailCell is built for each row, with that row's item as its binding
            // context.
            ShowSysMassListV.ItemTemplate = new DataTemplate(typeof(CustomDetailCell));
            ShowSysMassListV.ItemAppearing += ShowSysMassListV_ItemAppearing;
            ShowSysMassListV.SetBinding(IsVisibleProperty, "ListviewVisible");

            // Starts hidden so it does not flash before binding; the TipVisible binding takes over
            // once the context is set.
            tipLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Children = {
                    new Image(){ HeightRequest = 182,WidthRequest = 205, Source ="clientNull.png",Aspect = Aspect.AspectFit},
                    new Label(){ VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center,
                        FontSize = 14,Text="没有找到相关客户信息!",TextColor = Color.FromHex("#afafaf"),Margin = new Thickness(0,30,0,0)},
                },
                IsVisible = false
            };
            tipLayout.SetBinding(IsVisibleProperty, "TipVisible");
        }

        #region Detail Cell
        /// <summary>
        /// A single row of the result list. Its string bindings resolve against the row item
        /// (customerName, ClientLevel, ClientLevelColor, Detail, DetailCommand), and a path that
        /// does not match leaves the control empty rather than throwing.
        /// </summary>
        public class CustomDetailCell : ViewCell
        {
            #region MyRegion

            StackLayout cellLayout;
            public StackLayout CellLayout
            {
                get { return cellLayout; }
                set
                {
                    if (object.Equals(cellLayout, value))
                        return;
                    cellLayout = value;
                    OnPropertyChanged();
                }
            }
            Label clientNameLabel;
            public Label ClientNameLabel
            {
                get { return clientNameLabel; }
                set
                {
                    if (object.Equals(clientNameLabel, value))
                        return;
                    clientNameLabel = value;
                    OnPropertyChanged();
                }
            }
            LabelBorder clientLevel;
            public LabelBorder ClientLevel
            {
                get { return clientLevel; }
                set
                {
                    if (object.Equals(clientLevel, value))
                        return;
                    clientLevel = value;
                    OnPropertyChanged();
                }
            }

            Label clientDetail;
            public Label ClientDetail
            {
                get { return clientDetail; }
                set
                {
                    if (object.Equals(clientDetail, value))
                        return;
                    clientDetail = value;
                    OnPropertyChanged();
                }
            }

            Image info;
            public Image Info
            {
                get { return info; }
                set
                {
                    if (object.Equals(info, value))
                        return;
                    info = value;
                    OnPropertyChanged();
                }
            }

            #endregion
            public CustomDetailCell()
            {

                // The left margin of 15 with no right margin lets the divider line run to the
                // right edge.
                CellLayout = new StackLayout()
                {
                    Spacing = 0,
                    Margin = new Thickness(15, 10, 0, 0)
                };

                ClientNameLabel = new Label()
                {
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 12,
                    TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 0, 15, 0)
                };
                // The path is lower-case customerName and must match the item's property spelling
                // exactly.
                ClientNameLabel.SetBinding(Label.TextProperty, "customerName");
                ClientLevel = new LabelBorder()
                {
                    TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                    VerticalOptions = LayoutOptions.Center,
                };
                // LabelBorder shows the level text with a tint colour, each bound separately to
                // the item.
                ClientLevel.SetBinding(LabelBorder.LabelTextProperty, "ClientLevel");
                ClientLevel.SetBinding(LabelBorder.TintColorProperty, "ClientLevelColor");


                //姓名和客户等级
                CellLayout.Children.Add(new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    Children = { ClientNameLabel, ClientLevel }
                });
                //客户详情
                ClientDetail = new Label()
                {
                    FontSize = 12,
                    TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 10, 0, 10)
                };
                ClientDetail.SetBinding(Label.TextProperty, "Detail");
                CellLayout.Children.Add(ClientDetail);

                // A divider with a 13-unit bottom margin separates this row from the next.
                BoxView boxView = UIFactory.CreateHorLine();
                boxView.Margin = new Thickness(0, 0, 0, 13);
                CellLayout.Children.Add(boxView);

                TapGestureRecognizer tap = new TapGestureRecognizer();
                // The command is looked up on the row item, and the "." path passes the item
                // itself as the parameter, so DetailCommand gets the tapped client.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, "DetailCommand");
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                CellLayout.GestureRecognizers.Add(tap);

                // The cell shows the layout built above; without this assignment the row would
                // have no view.
                View = CellLayout;
            }
        }
        #endregion
    }
}
