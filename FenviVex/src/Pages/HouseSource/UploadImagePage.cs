/*
 * Builds an upload screen with a header, three sections for the "户型", "室内图" and "外景图" images, a
 * hint line and a fixed save bar, all bound by name to UploadImagePageModel. The "户型" row is a
 * single tappable grid, while the indoor and outdoor sections are non-scrolling list views whose
 * items and heights come from the model. Every tap builds or takes an UpLoadImageModel, tags it
 * with a Type (0 for the "户型" row, 1 for indoor, 2 for outdoor) and hands it to
 * ViewModel.GoNextPage. Saving goes through the bound SaveCommand. The back arrow and the hardware
 * back button are routed to the model's Back or Close depending on IsAdd and on the image counts.
 */
using System;
using CarouselView.FormsPlugin.Abstractions;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using Xamarin.Forms;
using static FenviVex.PageModels.HouseSource.UploadImagePageModel;

namespace FenviVex.Pages.HouseSource
{
    public class UploadImagePage : BaseContentPage
    {

        /// <summary>
        /// Resolves the model from BindingContext on every access; null if none of that type is
        /// attached.
        /// </summary>
        public UploadImagePageModel ViewModel
        {
            get
            {
                return BindingContext as UploadImagePageModel;
            }
        }

        public UploadImagePage()
        {
            TitleName = "上传实勘";
            titleThickness = new Thickness(0, 0, 40, 0);

            // Called after TitleName and titleThickness are set, so the header is built with those
            // values.
            InitTitleLayout();

            BackgroundColor = Color.White;

            var gridHuxing = CreateHuXing();
            var HuxingGesture = new TapGestureRecognizer();
            HuxingGesture.Tapped += HuXingGesture_Tapped;
            gridHuxing.GestureRecognizers.Add(HuxingGesture);


            var gridInDoor = CreateInDoor();

            // Height comes from the bound InDoorHeight, and the list is placed inside the outer
            // ScrollView, so the model must size it to show all its rows.
            var InDoorlistView = new DisableScrollListView()
            {
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true,
                SeparatorVisibility = SeparatorVisibility.None,
                SeparatorColor = Color.Transparent,
            };
            // Subscribed before the navigation handler, so it clears the selection first; the
            // later handler still gets the tapped item from e.Item.
            InDoorlistView.ItemTapped += (sender, e) =>
            {
                // don't do anything if we just de-selected the row
                if (e.Item == null) return;
                ((ListView)sender).SelectedItem = null; // de-select the row
            };
            // Overrides the true set in the initializer, so pull-to-refresh ends up off.
            InDoorlistView.IsPullToRefreshEnabled = false;
            InDoorlistView.ItemTemplate = new DataTemplate(typeof(ListViewCell));
            InDoorlistView.SetBinding(HeightRequestProperty, "InDoorHeight");
            InDoorlistView.SetBinding(ListView.ItemsSourceProperty, "InDoorList");
            InDoorlistView.ItemTapped += InDoorlistView_ItemTapped;

            var gridOutDoor = CreateOutDoor();
            // Built the same way as the indoor list, but bound to OutDoorList and OutDoorHeight
            // and tagging taps with Type 2.
            var OutDoorlistView = new DisableScrollListView()
            {
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true,
                SeparatorVisibility = SeparatorVisibility.None,
                SeparatorColor = Color.Transparent,
            };
            OutDoorlistView.ItemTapped += (sender, e) =>
            {
                // don't do anything if we just de-selected the row
                if (e.Item == null) return;
                ((ListView)sender).SelectedItem = null; // de-select the row
            };
            OutDoorlistView.IsPullToRefreshEnabled = false;
            OutDoorlistView.ItemTemplate = new DataTemplate(typeof(ListViewCell));
            OutDoorlistView.SetBinding(HeightRequestProperty, "OutDoorHeight");
            OutDoorlistView.SetBinding(ListView.ItemsSourceProperty, "OutDoorList");
            OutDoorlistView.ItemTapped += OutDoorlistView_ItemTapped;


            var choose = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 49,
                Text = "保存",
                TextColor = Color.FromHex("#ffffff"),
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            var choose_Tapped = new TapGestureRecognizer();
            choose_Tapped.SetBinding(TapGestureRecognizer.CommandProperty, "SaveCommand");
            choose.GestureRecognizers.Add(choose_Tapped);

            // Everything except the header and the save bar sits in this stack, which scrolls as
            // one unit; the grey 10-high BoxViews separate the three sections.
            var stack = new StackLayout()
            {
                Padding = 0,
                Spacing = 0,
                Children = {
                    gridHuxing,
                    new BoxView{BackgroundColor=Color.FromHex("#eeeeee"),HeightRequest=10,HorizontalOptions=LayoutOptions.FillAndExpand  },
                    gridInDoor,
                    InDoorlistView,
                    new BoxView{BackgroundColor=Color.FromHex("#eeeeee"),HeightRequest=10,HorizontalOptions=LayoutOptions.FillAndExpand  },
                    gridOutDoor,
                    OutDoorlistView,
                    new StackLayout{
                        BackgroundColor=Color.FromHex("#efefef"),
                        HeightRequest=40,
                        Children={
                            new Label{
                                Text="建议：实勘图片建议不少于3张室内图+2张外景图，横向图片(比例4:3)展示效果更佳",
                                TextColor=Color.FromHex("#afafaf"),
                                FontSize=12,
                                VerticalOptions=LayoutOptions.CenterAndExpand,
                                Margin=new Thickness(15,0,0,0)
                            },
                        }
                    },
                }
            };

            // Three rows: the header sized to its content, the scrolling body taking all remaining
            // height, and a fixed 49-unit row that matches the save label's HeightRequest so the
            // button stays pinned at the bottom.
            var grid = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(49, GridUnitType.Absolute) }
                },
                Children = {
                    { baseLayout,0,0},
                    { new ScrollView(){ Content=stack},0,1},
                    { choose,0,2}
                }
            };

            Content = grid;

        }


        /// <summary>
        /// The "户型" entry has no list item behind it, so a fresh model is built here with Type 0
        /// and the "户型" title.
        /// </summary>
        private void HuXingGesture_Tapped(object sender, System.EventArgs e)
        {
            var data = new UpLoadImageModel();
            data.Title = "户型";
            data.Type = 0;
            ViewModel.GoNextPage(data);

        }

        /// <summary>
        /// Type is written onto the bound list item itself before navigation, so the object in
        /// InDoorList carries Type 1 afterwards.
        /// </summary>
        private void InDoorlistView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var data = e.Item as UpLoadImageModel;
            data.Type = 1;
            ViewModel.GoNextPage(data);

        }

        /// <summary>
        /// Same as the indoor handler, but the item from OutDoorList is tagged with Type 2.
        /// </summary>
        private void OutDoorlistView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var data = e.Item as UpLoadImageModel;
            data.Type = 2;
            ViewModel.GoNextPage(data);
        }

        /// <summary>
        /// The header grid uses 15-unit margin columns around an auto-sized caption column and a
        /// star column; row 0 is 45 high, and row 1 holds a divider spanning columns 0 through 3.
        /// </summary>
        public Grid CreateHuXing()
        {
            var guideline = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute)},
                    new ColumnDefinition { Width = new GridLength(0, GridUnitType.Auto) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute)}
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(45, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) }
                }
            };

            var HuXingNumberStrLabel = UIFactory.CreateLabel("");
            // Appends the bound HuXingNumberStr text after the "户型图" caption.
            HuXingNumberStrLabel.SetBinding(Label.TextProperty, "HuXingNumberStr");

            guideline.Children.Add(new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = {
                        UIFactory.CreateHorLabel("户型图"),
                        HuXingNumberStrLabel
                }
            }, 1, 0);

            var next = UIFactory.CreateNextImage();
            next.HorizontalOptions = LayoutOptions.EndAndExpand;
            // Only the "户型" header gets the next-arrow image, since it is the only one of the
            // three headers that is tapped directly.
            guideline.Children.Add(next, 2, 0);
            guideline.Children.Add(UIFactory.CreateHorLine(), 0, 4, 1, 2);

            return guideline;
        }


        /// <summary>
        /// Same grid shape as CreateHuXing, with no arrow; the divider starts at column 1, so it is
        /// inset by the left margin.
        /// </summary>
        public Grid CreateInDoor()
        {

            var guideline = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(0, GridUnitType.Auto) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(45, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) }
                }
            };

            var HuXingNumberStrLabel = UIFactory.CreateLabel("");
            // Appends the bound IndoorNumberStr after the "室内图" caption.
            HuXingNumberStrLabel.SetBinding(Label.TextProperty, "IndoorNumberStr");

            guideline.Children.Add(new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = {
                        UIFactory.CreateHorLabel("室内图"),
                        HuXingNumberStrLabel
                }
            }, 1, 0);

            var line = UIFactory.CreateHorLine();

            Grid.SetColumn(line, 1);
            Grid.SetRow(line, 1);
            Grid.SetColumnSpan(line, 3);

            guideline.Children.Add(line);

            return guideline;
        }


        /// <summary>
        /// Same shape as CreateInDoor, but the caption text is bound to OutdoorNumberStr.
        /// </summary>
        public Grid CreateOutDoor()
        {

            var guideline = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(0, GridUnitType.Auto) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(15, GridUnitType.Absolute) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(45, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) }
                }
            };


            var HuXingNumberStrLabel = UIFactory.CreateLabel("");
            HuXingNumberStrLabel.SetBinding(Label.TextProperty, "OutdoorNumberStr");

            guideline.Children.Add(new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = {
                        UIFactory.CreateHorLabel("外景图"),
                        HuXingNumberStrLabel
                }
            }, 1, 0);

            var line = UIFactory.CreateHorLine();
            Grid.SetColumn(line, 1);
            Grid.SetRow(line, 1);
            Grid.SetColumnSpan(line, 4);
            guideline.Children.Add(line);

            return guideline;

        }

        /// <summary>
        /// The on-screen back arrow: IsAdd true goes through the model's Back, any other value
        /// through Close.
        /// </summary>
        public override void OnBackClick(object obj, EventArgs args)
        {

            if (ViewModel.IsAdd == true)
            {
                ViewModel.Back();
            }
            else
            {
                ViewModel.Close();
            }
        }

        /// <summary>
        /// Returning true marks the hardware back press as handled, so default navigation only
        /// happens when no model is bound or all three image counts are zero.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (ViewModel != null)
            {

                // For example, counts of 0, 2 and 0 fail this test, so control goes to
                // ViewModel.Back and the press is consumed.
                if (ViewModel.HuXingNumber == 0 && ViewModel.IndoorNumber == 0 && ViewModel.OutdoorNumber == 0)
                {
                    return base.OnBackButtonPressed();
                }
                else
                {
                    ViewModel.Back();
                    return true;
                }
            }
            return base.OnBackButtonPressed();

        }
    }
}
