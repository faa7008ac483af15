/*
 * Builds a page that lists follow-up records held by MeFollowUpPageModel, with pull-to-refresh,
 * page-by-page loading and a date filter overlay. The constructor sets the title options, builds
 * the controls in InitCtrls and then binds the list's items, refresh command and refreshing state
 * to the model. Scrolling feeds ShowSysMassListV_ItemAppearing, which asks the model for page 0
 * when it holds no rows, asks for the next page when the last row shows and the count is a
 * multiple of 20, and otherwise sets the footer text. The right-hand title label and taps in the
 * date list both hand control to the model's filter methods, and the two nested cells draw the
 * date rows and the record rows.
 */
using System;
using System.Linq;
using FenviVex.Common;
using FenviVex.PageModels.Me;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.Pages.Me
{
    public class MeFollowUpPage : BaseContentPage
    {
        /// <summary>
        /// Uses an "as" cast, so this is null whenever BindingContext is unset or is of another
        /// type; the scroll handler checks for that before using it.
        /// </summary>
        public MeFollowUpPageModel viewModel => BindingContext as MeFollowUpPageModel;

        ListView _ShowSysMassListV;
        /// <summary>
        /// Main record list. The setter ignores a value equal to the current one and raises a
        /// property change otherwise.
        /// </summary>
        public ListView ShowSysMassListV
        {
            get { return _ShowSysMassListV; }
            set
            {
                if (Equals(_ShowSysMassListV, value))
                {
                    return;
                }
                _ShowSysMassListV = value;
                OnPropertyChanged(nameof(ShowSysMassListV));
            }
        }

        /// <summary>
        /// Title text, indent and right-hand label are set before InitTitleLayout runs. InitCtrls
        /// then creates ShowSysMassListV, which must already exist when the three typed bindings
        /// below are applied to it.
        /// </summary>
        public MeFollowUpPage()
        {
            TitleName = "我的跟进";
            titleThickness = new Thickness(40, 0, 0, 0);
            RightText_Visible = true;
            RightText = "筛选";
            InitTitleLayout();
            InitCtrls();
            //绑定的数据源
            this.ShowSysMassListV.SetBinding<MeFollowUpPageModel>(ListView.ItemsSourceProperty, m => m.MeFollowData);
            //刷新命令
            this.ShowSysMassListV.SetBinding<MeFollowUpPageModel>(ListView.RefreshCommandProperty, m => m.SysOfAnouncementListFreshCommand);
            //刷新状态
            this.ShowSysMassListV.SetBinding<MeFollowUpPageModel>(ListView.IsRefreshingProperty, m => m.IsRefreshing);

        }

        /// <summary>
        /// Runs when the right-hand title label is tapped, and passes control to the model's filter
        /// routine.
        /// </summary>
        public override void OnRightTextClick(object obj, EventArgs args)
        {
            if (ViewModel != null)
            {
                viewModel.ClickeFilter();
            }
        }

        /// <summary>
        /// Builds the record list, a date list, a dimming box and a grid that stacks all three. The
        /// page content is baseLayout above that grid.
        /// </summary>
        private void InitCtrls()
        {
            ShowSysMassListV = UIFactory.BuildListView();
            // Pull-to-refresh only enables the gesture. The command and refreshing state come from
            // the bindings in the constructor.
            ShowSysMassListV.IsPullToRefreshEnabled = true;
            ShowSysMassListV.Footer = UIFactory.SetFotter();
            ShowSysMassListV.HasUnevenRows = true;
            ShowSysMassListV.IsEnabled = true;
            ShowSysMassListV.ItemTemplate = new DataTemplate(typeof(FollowUpDetailsCell));
            // Each row that scrolls into view goes to the handler that loads further pages.
            ShowSysMassListV.ItemAppearing += ShowSysMassListV_ItemAppearing;

            // The date list's items, height and visibility are bound by name to DateList,
            // DateHeight and DateVisible on the page's BindingContext, so the model decides when
            // it shows and how tall it is.
            ListView DateList = UIFactory.BuildListView();
            DateList.ItemTapped += DateList_ItemTapped;
            DateList.BackgroundColor = Color.White;
            DateList.VerticalOptions = LayoutOptions.EndAndExpand;
            // Fixed 46-unit rows, one more than the 45-unit label row in HistoryCell, leaving
            // space for the line below the label.
            DateList.RowHeight = 46;
            DateList.SetBinding(ListView.ItemsSourceProperty, "DateList");
            DateList.SetBinding(ListView.HeightRequestProperty, "DateHeight");
            DateList.SetBinding(ListView.IsVisibleProperty, "DateVisible");
            DateList.ItemTemplate = new DataTemplate(typeof(HistoryCell));


            // A half-transparent black cover over the record list. Its visibility and its tap
            // command are bound to BoxVisible and BoxCommand on the model.
            BoxView box = new BoxView
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.5),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            box.SetBinding(BoxView.IsVisibleProperty, "BoxVisible");
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "BoxCommand");
            box.GestureRecognizers.Add(tap);

            // A single-cell grid, so every child fills the same cell and the last one added is
            // drawn on top.
            Grid myGrid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection()
                {
                    new ColumnDefinition(){ Width = new GridLength(1,GridUnitType.Star)}
                },
                RowDefinitions = new RowDefinitionCollection()
                {
                    new RowDefinition(){ Height = new GridLength(1,GridUnitType.Star)}
                },
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Order matters: the record list sits at the bottom, the dimming box above it and the
            // date list above both. With EndAndExpand, the date list is placed at the bottom of
            // the cell.
            myGrid.Children.Add(ShowSysMassListV, 0, 0);
            myGrid.Children.Add(box, 0, 0);
            myGrid.Children.Add(DateList, 0, 0);
            var stackLayout = new StackLayout
            {
                Spacing = 0
            };
            stackLayout.Children.Add(baseLayout);
            stackLayout.Children.Add(myGrid);
            Content = stackLayout;
        }

        /// <summary>
        /// Loads more rows as the user scrolls. The branches read the count of MeFollowData and the
        /// Id of its last record.
        /// </summary>
        private async void ShowSysMassListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (viewModel == null)
            {
                return;
            }
            Record curretnItem = e.Item as Record;
            // With no rows held, any appearing row triggers a request for page 0 using the model's
            // current sort.
            if (viewModel.MeFollowData == null || viewModel.MeFollowData.Count == 0)
            {
                await viewModel.SysOfAnouncementListData(viewModel.sort, false, 0);
            }
            else if (curretnItem.Id == viewModel.MeFollowData.LastOrDefault().Id)
            {
                if (viewModel.MeFollowData.Count > 0 && viewModel.MeFollowData.Count % 20 == 0)
                {
                    // Runs only when the list holds a positive multiple of 20 rows, read as the
                    // last page having come back full. The page argument is Count / 20, so 20 rows
                    // request 1, 40 request 2 and 60 request 3.
                    await viewModel.SysOfAnouncementListData(viewModel.sort, false, viewModel.MeFollowData.Count / 20);
                }
                else
                {
                    // Reached when the last row shows and the count is not a multiple of 20, for
                    // example 35 rows. No request is made, and the model's footer flag and text
                    // are set instead.
                    viewModel.IsFooterShow = true;
                    viewModel.FooterLabel = "没有更多了";
                }
            }
        }

        /// <summary>
        /// Hands the tapped date item, unchanged, to the model's Filter method.
        /// </summary>
        private void DateList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            viewModel.Filter(e.Item);
        }

        /// <summary>
        /// 历史记录的日期
        /// </summary>
        public class HistoryCell : ViewCell
        {
            /// <summary>
            /// The first row is a fixed 45-unit row holding the centred date text, bound to each
            /// item's value. An auto-sized row underneath holds a horizontal line.
            /// </summary>
            public HistoryCell()
            {
                Grid grid = new Grid
                {
                    RowSpacing = 0,
                    RowDefinitions = new RowDefinitionCollection
                    {
                        new RowDefinition { Height =  new GridLength(45,GridUnitType.Absolute) },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                };
                Label label = new Label
                {
                    FontSize = 14,
                    TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                label.SetBinding(Label.TextProperty, "value");
                grid.Children.Add(label, 0, 0);
                grid.Children.Add(UIFactory.CreateHorLine(), 0, 1);
                View = grid;
            }
        }

        /// <summary>
        ///  跟进详情的Cell
        /// </summary>
        public class FollowUpDetailsCell : ViewCell
        {
            /// <summary>
            /// Lays out one record as a column: the time, the house row with a forward image, the
            /// validity text and the content row, with lines between them. A 6-unit grey strip
            /// separates it from the next record.
            /// </summary>
            public FollowUpDetailsCell()
            {
                Label timeL = new Label { HeightRequest = 40, VerticalTextAlignment = TextAlignment.Center, FontSize = 14 };
                timeL.SetBinding(Label.TextProperty, nameof(Record.createDateTime));
                // Its width is the main page width minus the 75-unit caption column beside it. On
                // a 375-wide page it asks for 300.
                Label communityNameL = new Label
                {
                    WidthRequest = Application.Current.MainPage.Width - 75,
                    HeightRequest = 40,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = 14
                };
                communityNameL.SetBinding(Label.TextProperty, nameof(Record.communityName));
                Label recordL = new Label { HeightRequest = 40, VerticalTextAlignment = TextAlignment.Center, TextColor = Color.FromHex("#ffa509"), FontSize = 14 };
                recordL.SetBinding(Label.TextProperty, nameof(Record.realtyValidityName));
                Label recordContenrL = new Label
                {
                    TextColor = Color.FromHex("#afafaf"),
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0, 10, 0, 10),
                    FontSize = 14,
                    LineBreakMode = LineBreakMode.TailTruncation,
                };
                recordContenrL.SetBinding(Label.TextProperty, nameof(Record.content));

                StackLayout topLayout = new StackLayout
                {
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0, 0, 15, 0),
                    Children = {
                        new StackLayout {
                            Children = { UIFactory.CreateLabel("跟进房源:  ") },
                            Spacing = 0,
                            HeightRequest = 40,
                            WidthRequest =75,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalOptions = LayoutOptions.Start
                        },communityNameL, UIFactory.CreateNextImage()}
                };
                // The tap binds by name to ToHouseDetail on the row's own item and passes that
                // item itself as the parameter through the "." path.
                TapGestureRecognizer houseTap = new TapGestureRecognizer();
                houseTap.SetBinding(TapGestureRecognizer.CommandProperty, "ToHouseDetail");
                houseTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                topLayout.GestureRecognizers.Add(houseTap);

                // A 75-unit caption column sits next to a content column that asks for the page
                // width minus 87, which is the caption's 75 plus contentLayout's 12-unit left
                // padding. On a 375-wide page the content column asks for 288.
                StackLayout recordLayout = new StackLayout
                {
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal,
                    Children = {
                        new StackLayout {
                            Spacing = 0,
                            HeightRequest = 40,
                            WidthRequest = 75,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalOptions = LayoutOptions.Start,
                            Children =
                            {
                                UIFactory.CreateLabel("跟进内容:")
                            }
                        },
                        new StackLayout {
                        Padding = new Thickness(0, 0, 12, 0),
                            Spacing = 0,
                            WidthRequest = Application.Current.MainPage.Width - 87,
                            HorizontalOptions = LayoutOptions.End,
                            VerticalOptions = LayoutOptions.Center,
                            Children =
                            {
                                 recordContenrL
                            }
                         }
                    }
                };
                StackLayout contentLayout = new StackLayout
                {
                    Spacing = 0,
                    Padding =  new Thickness(12, 0, 0, 0),
                    Children = {
                        timeL,
                        UIFactory.CreateHorLine(),
                        topLayout,
                        UIFactory.CreateHorLine(),
                        recordL,
                        UIFactory.CreateHorLine(),
                        recordLayout
                    }
                };
                // A label used only as a 6-unit grey bar; it has no text binding.
                Label separator = new Label { HeightRequest = 6, HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.FromHex("#cfcfcf"), FontSize = 14 };
                View = new StackLayout
                {
                    Spacing = 0,
                    Children = { contentLayout, separator }
                };
            }
        }

    }
}
