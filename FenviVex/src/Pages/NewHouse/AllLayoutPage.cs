/*
 * Builds a screen that shows a grouped list above a floating detail card. The list and the card
 * sit in one AbsoluteLayout, so the card can overlap the list. The list reads LayoutList from the
 * page's BindingContext. The card reads CurrentList, Name, Statu, houseDetail, TotalArea, Toward,
 * IsVisible and CloseCommand from that same context. The page only builds views and bindings; all
 * data and the show/hide state come from the bound model.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.PageModels.NewHouse;
using CarouselView.FormsPlugin.Abstractions;
using FFImageLoading.Forms;

namespace FenviVex.Pages.NewHouse
{
    public class AllLayoutPage:BaseContentPage
    {
        private StackLayout floatPanel;
        private AbsoluteLayout layout;
        private CarouselViewControl _flip;

        /// <summary>
        /// The as-cast returns null when BindingContext is unset or is some other type, so callers
        /// must check for null.
        /// </summary>
        public AllLayoutPageModel ViewModel { get { return BindingContext as AllLayoutPageModel; } }
        public AllLayoutPage()
        {
            TitleName = "全部户型";
            titleThickness = new Thickness(0, 0, 40, 0);

            InitTitleLayout();

            var listview = UIFactory.BuildListView();
            // With grouping on, each element of LayoutList is rendered as a group header using
            // GroupCell, and the items inside it use LayoutCell.
            listview.IsGroupingEnabled = true;
            listview.IsPullToRefreshEnabled = false;
            listview.BackgroundColor = Color.White;
            listview.SetBinding(ListView.ItemsSourceProperty, new Binding("LayoutList"));
            listview.GroupHeaderTemplate = new DataTemplate(typeof(GroupCell));
            listview.ItemTemplate = new DataTemplate(typeof(LayoutCell));
            listview.VerticalOptions = LayoutOptions.FillAndExpand;

            // Must run before floatPanel is added to the layout below, since this is where floatPanel is created.
            SecondFloat();

            // Spacing 0 puts the inherited baseLayout directly on top of the list with no gap, and
            // the list fills the rest of the height.
            var mainLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children = {
                    baseLayout,
                    listview
                }
            };
            layout = new AbsoluteLayout();
            // Flags All with bounds (0,0,1,1) make mainLayout fill the whole AbsoluteLayout at any
            // size.
            AbsoluteLayout.SetLayoutBounds(mainLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(mainLayout, AbsoluteLayoutFlags.All);
            layout.Children.Add(mainLayout);
            // AbsoluteLayout draws children in the order they were added, so floatPanel, added
            // last, draws over the list.
            layout.Children.Add(floatPanel);

            Content = layout;
        }

        /// <summary>
        /// Builds the floating card floatPanel. Every binding here resolves against the inherited page
        /// BindingContext, not a list item.
        /// </summary>
        void SecondFloat()
        {
            floatPanel = new StackLayout
            {
                BackgroundColor = Color.FromHex("#333333"),
                Padding = 1,
                Margin = new Thickness(15, 0, 15, 0),
            };
            // floatPanel has not been laid out yet, so Width and Height are both -1, which AbsoluteLayout
            // treats as AutoSize. The card therefore sizes to its content, centred horizontally
            // and 60% of the way down.
            AbsoluteLayout.SetLayoutBounds(floatPanel, new Rectangle(0.5, 0.6, floatPanel.Width, floatPanel.Height));
            // With PositionProportional, y is worked out as (parentHeight - cardHeight) * 0.6. For
            // example, a 700-high page and a 500-high card give y = 120.
            AbsoluteLayout.SetLayoutFlags(floatPanel, AbsoluteLayoutFlags.PositionProportional);

            var CloseLabel = new Label
            {
                Text = "关闭",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 14,
                TextColor = Color.FromHex("#ffa509")
            };
            var closeTap = new TapGestureRecognizer();
            // Tapping the close label runs CloseCommand; the label has no other handler.
            closeTap.SetBinding(TapGestureRecognizer.CommandProperty, "CloseCommand");
            CloseLabel.GestureRecognizers.Add(closeTap);

            // Position 0 starts on the first item of CurrentList. The width and height here are
            // requests, and the grid may give a different size.
            _flip = new CarouselViewControl
            {
                Position = 0,
                HeightRequest = 420,
                WidthRequest = 300,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                InterPageSpacing = 0,
                CurrentPageIndicatorTintColor = Color.FromHex("#ffa509"),
                IndicatorsTintColor = Color.AntiqueWhite,
                ShowIndicators = false,
                Orientation = CarouselViewOrientation.Horizontal,
              
                    ItemTemplate = new DataTemplate(() =>
                    {
                        // CacheType.Memory keeps decoded images in the in-memory cache only, not
                        // on disk.
                        var BindImg = new CachedImage
                        {
                            Aspect = Aspect.AspectFit,
                            HorizontalOptions = LayoutOptions.Fill,
                            VerticalOptions=LayoutOptions.Fill,
                            CacheType= FFImageLoading.Cache.CacheType.Memory,
                        };
                        // Unlike the card's other bindings, this one resolves against each item of
                        // CurrentList, so each item must expose ImageUrl.
                        BindImg.SetBinding(CachedImage.SourceProperty, new Binding("ImageUrl"));
                        var bg = new ContentView { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill, Content = BindImg };
                        return bg;
                    })
                
            };

            _flip.SetBinding(CarouselViewControl.ItemsSourceProperty, new Binding("CurrentList"));

            var Name = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            }; Name.SetBinding(Label.TextProperty, new Binding("Name"));

            var Type = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#ff1a09"),
            }; Type.SetBinding(Label.TextProperty, new Binding("Statu"));

            var AreaType = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            }; AreaType.SetBinding(Label.TextProperty, new Binding("houseDetail"));

            var Area = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            }; Area.SetBinding(Label.TextProperty, new Binding("TotalArea"));

            var Orientation = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            }; Orientation.SetBinding(Label.TextProperty, new Binding("Toward"));

            // The grid has four rows: the close label, the image carousel (the only star row,
            // which takes all leftover height), then two rows of text fields. Column 0 sizes to
            // its content, and column 1 takes the rest of the width.
            var grid = new Grid
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1,GridUnitType.Star) },
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = GridLength.Auto },
                },

                ColumnDefinitions =
                  {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                  },
                Padding = 10
            };

            grid.Children.Add(CloseLabel, 1, 0);
            // The arguments are left, right, top and bottom, with right and bottom exclusive.
            // Columns 0 to 2 and rows 1 to 2 mean the carousel spans both columns of row 1 only.
            grid.Children.Add(_flip, 0, 2, 1, 2);
            grid.Children.Add(Name, 0, 2);
            grid.Children.Add(Type, 1, 2);
            // AreaType and Area sit side by side in one cell, so the two values read as a single
            // line.
            grid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = {
                        AreaType,
                        Area
                    }
            }, 0, 3);
            grid.Children.Add(Orientation, 1, 3);

            // Visibility is bound on the outer panel, so hiding it hides the whole card, carousel
            // included.
            floatPanel.SetBinding(StackLayout.IsVisibleProperty, new Binding("IsVisible"));

            // The white grid inside the panel's #333333 background and 1-unit padding shows a
            // 1-unit dark frame around the card.
            floatPanel.Children.Add(grid);
        }

    }
}
