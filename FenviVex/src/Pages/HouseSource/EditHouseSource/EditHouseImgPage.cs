/*
 * Builds the page where the user picks which group of survey images to upload: a floor-plan row,
 * then an indoor list and an outdoor list, inside a scroll area under the title bar, with a fixed
 * save bar at the bottom. Counts, list items and list heights all come through bindings on the
 * page's EditHouseImgPageModel. Each tap builds or reuses an UpLoadImageModel, stamps a Type code
 * on it (0 floor plan, 1 indoor, 2 outdoor) and hands it to the view model's GoNextPage. Both the
 * title-bar back action and the hardware back button choose between Close and Back from the view
 * model's IsAddImage flag.
 */
using System;
using Xamarin.Forms;
using FenviVex.Control;
using FenviVex.Common;
using FenviVex.PageModels.HouseSource.EditHouseSource;
using FenviVex.Models.HouseSourceModel;
using Plugin.Media;
using Acr.UserDialogs;

namespace FenviVex.Pages.HouseSource.EditHouseSource
{
    public class EditHouseImgPage : BaseContentPage
    {
        /// <summary>
        /// Casts the BindingContext, so it is null until a context of this type is set; the tap
        /// handlers and OnBackClick use it without a check, while OnBackButtonPressed checks it
        /// first.
        /// </summary>
        public EditHouseImgPageModel ViewModel
        {
            get
            {
                return this.BindingContext as EditHouseImgPageModel;
            }
        }

        public EditHouseImgPage()
        {
            // TitleName and titleThickness are set before InitTitleLayout runs, so the title
            // layout is built with these values.
            this.TitleName = "上传实勘";
            this.titleThickness = new Thickness(0, 0, 40, 0);
            this.InitTitleLayout();

            this.BackgroundColor = Color.White;

            // The whole floor-plan grid is the tap target, so a tap anywhere on the row opens the
            // floor-plan upload.
            var huXingGrid = CreateHuXing();

            var huXingTap = new TapGestureRecognizer();

            huXingTap.Tapped += HuXingGesture_Tapped;
            huXingGrid.GestureRecognizers.Add(huXingTap);

            var hXingTitle = CreateInDoor();

            // Both lists sit inside the page's ScrollView, and their HeightRequest is bound to the
            // view model rather than left to the rows.
            var inDoorListView = new DisableScrollListView()
            {
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true,
                SeparatorVisibility = SeparatorVisibility.None,
                SeparatorColor = Color.Transparent,
            };

            // This handler is added before InDoorlistView_ItemTapped, so the selection highlight
            // is cleared before navigation starts; a null item returns early from this handler
            // only.
            inDoorListView.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                    return;
                (sender as ListView).SelectedItem = null;
            };

            inDoorListView.IsPullToRefreshEnabled = false;

            // Each row is a ListViewCell, which shows the item's TitleDisplay with an arrow image.
            inDoorListView.ItemTemplate = new DataTemplate(typeof(ListViewCell));

            // InDoorHeight must be kept in step with the number of InDoorList items, or rows are
            // cut off or blank space is left.
            inDoorListView.SetBinding(ListView.HeightRequestProperty, "InDoorHeight");
            inDoorListView.SetBinding(ListView.ItemsSourceProperty, "InDoorList");

            inDoorListView.ItemTapped += InDoorlistView_ItemTapped;

            var outHXingTitle = CreateOutDoor();

            var outDoorListView = new DisableScrollListView()
            {
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true,
                SeparatorVisibility = SeparatorVisibility.None,
                SeparatorColor = Color.Transparent,
            };

            // Same selection clearing as the indoor list, added ahead of
            // OutDoorlistView_ItemTapped.
            outDoorListView.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                    return;
                (sender as ListView).SelectedItem = null;
            };

            outDoorListView.IsPullToRefreshEnabled = false;

            outDoorListView.ItemTemplate = new DataTemplate(typeof(ListViewCell));

            // OutDoorHeight plays the same role for OutDoorList that InDoorHeight plays for the
            // indoor list.
            outDoorListView.SetBinding(ListView.HeightRequestProperty, "OutDoorHeight");
            outDoorListView.SetBinding(ListView.ItemsSourceProperty, "OutDoorList");

            outDoorListView.ItemTapped += OutDoorlistView_ItemTapped;

            // The save bar is a Label rather than a Button; its 49 height matches the fixed last
            // row of allLayout.
            var optionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 49,
                Text = "保存",
                TextColor = Color.FromHex("#ffffff"),
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };

            var optionGesture = new TapGestureRecognizer();
            // The tap is bound to SaveCommand on the binding context, so saving runs in the view
            // model and not in this page.
            optionGesture.SetBinding(TapGestureRecognizer.CommandProperty, "SaveCommand");
            optionLabel.GestureRecognizers.Add(optionGesture);

            // Vertical order: floor-plan row, grey 10-high gap, indoor header and list, gap,
            // outdoor header and list, then a grey hint strip at the end of the scrolling content.
            var layout = new StackLayout()
            {
                Padding = 0,
                Spacing = 0,
                Children ={
                    huXingGrid,
                    new BoxView{BackgroundColor=Color.FromHex("#eeeeee"),HeightRequest=10,HorizontalOptions=LayoutOptions.FillAndExpand,},
                    hXingTitle,
                    inDoorListView,
                    new BoxView{BackgroundColor=Color.FromHex("#eeeeee"),HeightRequest=10,HorizontalOptions=LayoutOptions.FillAndExpand,},
                    outHXingTitle,
                    outDoorListView,
                    new StackLayout
                    {
                        BackgroundColor=Color.FromHex("#efefef"),
                        HeightRequest=40,
                        Children=
                        {
                            new Label
                            {
                                Text="建议：实勘图片建议不少于3张室内图+2张外景图，横向图片(比例4:3)展示效果更佳",
                                TextColor=Color.FromHex("#afafaf"),
                                FontSize=12,
                                VerticalOptions=LayoutOptions.CenterAndExpand,
                                Margin=new Thickness(15,0,0,0)
                            }
                        }
                    }
                }
            };

            // Three rows: Auto for the title layout, Star so the scroll area takes the remaining
            // height, and a fixed 49 for the save bar, which stays visible while the content
            // scrolls.
            var allLayout = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions = {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height=new GridLength(1,GridUnitType.Star)},
                    new RowDefinition { Height=49},
                }
            };

            // baseLayout is inherited from BaseContentPage and not declared in this class; it
            // fills the auto-height top row.
            allLayout.Children.Add(baseLayout, 0, 0);
            allLayout.Children.Add(new ScrollView { Content = layout }, 0, 1);
            allLayout.Children.Add(optionLabel, 0, 2);

            this.Content = allLayout;
        }

        /// <summary>
        /// A fresh model is built for the floor plan each time, since that row is not bound to a
        /// list item.
        /// </summary>
        private void HuXingGesture_Tapped(object sender, EventArgs e)
        {
            var parm = new UpLoadImageModel
            {
                Title = "户型",
                Type = 0,
            };

            ViewModel.GoNextPage(parm);
        }

        /// <summary>
        /// The tapped list item itself is passed on, so setting Type here changes the object in
        /// InDoorList rather than a copy.
        /// </summary>
        private void InDoorlistView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var parm = e.Item as UpLoadImageModel;
            parm.Type = 1;
            ViewModel.GoNextPage(parm);
        }

        /// <summary>
        /// As with the indoor list, the OutDoorList item is modified in place, with Type 2 marking
        /// it as outdoor.
        /// </summary>
        private void OutDoorlistView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var parm = e.Item as UpLoadImageModel;
            parm.Type = 2;
            ViewModel.GoNextPage(parm);
        }

        /// <summary>
        /// Each of the three header builders uses a 4-column grid: 15-wide margins on both sides,
        /// an auto-width text column and a star column that takes the remaining width. Row 0 is 45
        /// high and row 1 holds a divider.
        /// </summary>
        public Grid CreateHuXing()
        {
            var allGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions = {
                    new ColumnDefinition{Width=15},
                    new ColumnDefinition{Width=GridLength.Auto},
                    new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition{Width=15}
                },
                RowDefinitions =  {
                    new RowDefinition { Height = 45 },
                    new RowDefinition { Height =GridLength.Auto }
                }
            };

            var textLabel = UIFactory.CreateLabel("");
            // HuXingNumberStr is shown right after the fixed caption in the same horizontal
            // StackLayout, so the count text follows the caption directly.
            textLabel.SetBinding(Label.TextProperty, "HuXingNumberStr");

            allGrid.Children.Add(new StackLayout { VerticalOptions=LayoutOptions.CenterAndExpand,
                Orientation=StackOrientation.Horizontal,
                Children =
                {
                    UIFactory.CreateHorLabel("户型图"),
                    textLabel
                } }, 1, 0);
            // Only the floor-plan header gets the arrow image in the star column, because only
            // this row is tappable; the indoor and outdoor headers are captions above their lists.
            allGrid.Children.Add(UIFactory.CreateNextImage(), 2, 0);
            // The arguments are left, right, top, bottom, so 0,4,1,2 spans columns 0 to 3 of row
            // 1, drawing the divider across the full width, margins included.
            allGrid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 1, 2);

            return allGrid;
        }

        public Grid CreateInDoor()
        {
            var allGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions = {
                    new ColumnDefinition{Width=15},
                    new ColumnDefinition{Width=GridLength.Auto},
                    new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition{Width=15}
                },
                RowDefinitions =  {
                    new RowDefinition { Height = 45 },
                    new RowDefinition { Height =GridLength.Auto }
                }
            };

            var textLabel = UIFactory.CreateLabel("");
            // IndoorNumberStr is bound here; it is the only difference from CreateOutDoor apart
            // from the caption.
            textLabel.SetBinding(Label.TextProperty, "IndoorNumberStr");

            allGrid.Children.Add(new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    UIFactory.CreateHorLabel("室内图"),
                    textLabel
                }
            }, 1, 0);
            allGrid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 1, 2);

            return allGrid;
        }

        public Grid CreateOutDoor()
        {
            var allGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions = {
                    new ColumnDefinition{Width=15},
                    new ColumnDefinition{Width=GridLength.Auto},
                    new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition{Width=15}
                },
                RowDefinitions =  {
                    new RowDefinition { Height = 45 },
                    new RowDefinition { Height =GridLength.Auto }
                }
            };

            var textLabel = UIFactory.CreateLabel("");
            // Same layout as CreateInDoor, bound to OutdoorNumberStr.
            textLabel.SetBinding(Label.TextProperty, "OutdoorNumberStr");

            allGrid.Children.Add(new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    UIFactory.CreateHorLabel("外景图"),
                    textLabel
                }
            }, 1, 0);
            allGrid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 1, 2);

            return allGrid;
        }

        /// <summary>
        /// When IsAddImage is false the view model's Close is called, otherwise its Back;
        /// OnBackButtonPressed applies the same rule.
        /// </summary>
        public override void OnBackClick(object obj, EventArgs args)
        {
            if (!ViewModel.IsAddImage)
            {
                ViewModel.Close();
            }else
            {
                ViewModel.Back();
            }
        }

        /// <summary>
        /// Returning true marks the hardware back press as handled, so the page does not pop on its
        /// own and navigation is left to Close or Back. With no view model, the base behaviour
        /// runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if(ViewModel!=null)
            {
                if (!ViewModel.IsAddImage)
                {
                    ViewModel.Close();
                }
                else
                {
                    ViewModel.Back();
                }
                return true;
            }
            return base.OnBackButtonPressed();
        }

    }

    /// <summary>
    /// Row template shared by the indoor and outdoor lists; each item must expose TitleDisplay.
    /// </summary>
    public class ListViewCell: ViewCell
    {
        public ListViewCell()
        {
            // Uses the same four columns and 45-high first row as the header grids, so list rows
            // line up with the headers above them.
            var allLayout = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions = {
                    new ColumnDefinition{Width=15},
                    new ColumnDefinition{Width=GridLength.Auto},
                    new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition{Width=15}
                },
                RowDefinitions =  {
                    new RowDefinition { Height = 45 },
                    new RowDefinition { Height =GridLength.Auto }
                }
            };

            var nameLabel = UIFactory.CreateLabel("");
            nameLabel.SetBinding(Label.TextProperty, "TitleDisplay");


            allLayout.Children.Add(nameLabel, 1, 0);
            allLayout.Children.Add(UIFactory.CreateNextImage(), 2, 0);
            allLayout.Children.Add(UIFactory.CreateHorLine(), 0, 4, 1, 2);

            this.View = allLayout;
        }

    }
}
