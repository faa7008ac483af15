/*
 * Builds a page with a grouped list of house layouts and a floating detail panel shown above it.
 * The list takes its groups from LayoutList on the page's BindingContext. The panel takes its
 * images from CurrentList and its text from Name, PriceStr, TotalArea, Toward and houseDetail, and
 * its visibility from IsVisible. All of these resolve against the page model that the panel
 * inherits. Both views sit in one AbsoluteLayout, so SecondFloat must build the panel before the
 * constructor adds it.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using FenviVex.PageModels.AbroadHouseSource;
using FenviVex.Common;
using FenviVex.Models;
using CarouselView.FormsPlugin.Abstractions;

namespace FenviVex.Pages.AbroadHouseSource
{
    public class Abroad_AllLayoutPage : BaseContentPage
    {
        /// <summary>
        /// Returns null when BindingContext is not an Abroad_AllLayoutPageModel, so callers must
        /// check it before use.
        /// </summary>
        public Abroad_AllLayoutPageModel ViewModel => BindingContext as Abroad_AllLayoutPageModel;

        private StackLayout floatPanel;
        private AbsoluteLayout layout;

        private CarouselViewControl _flip;

        public Abroad_AllLayoutPage()
        {
            TitleName = "全部户型";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();

            ListView listview = UIFactory.BuildListView();
            // With grouping on, each LayoutList entry must itself be a collection: GroupCell
            // renders the group as its header and LayoutCell renders each item inside it.
            listview.IsGroupingEnabled = true;
            listview.IsPullToRefreshEnabled = false;
            listview.BackgroundColor = Color.White;
            listview.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "LayoutList");

            listview.GroupHeaderTemplate = new DataTemplate(typeof(GroupCell));
            listview.ItemTemplate = new DataTemplate(typeof(LayoutCell));
          
            listview.VerticalOptions = LayoutOptions.FillAndExpand;

            // SecondFloat must run before the AbsoluteLayout is filled, because floatPanel is created
            // there and added to the layout below; calling it later would add a null child.
            SecondFloat();

            StackLayout stacklayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    baseLayout,
                    listview
                }
            };

            layout = new AbsoluteLayout();
            // Bounds (0,0,1,1) with the All flag let the list column fill the whole AbsoluteLayout
            // at any screen size.
            AbsoluteLayout.SetLayoutBounds(stacklayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(stacklayout, AbsoluteLayoutFlags.All);
            layout.Children.Add(stacklayout);
            // Later AbsoluteLayout children are drawn on top, so adding floatPanel after the list
            // makes it overlay the list rather than sit under it.
            layout.Children.Add(floatPanel);

            Content = layout;
        }

        private void SecondFloat()
        {
            floatPanel = new StackLayout
            {
                BackgroundColor = Color.FromHex("#333333"),
                Padding=1,
                Margin=new Thickness(15,0,15,0)
            };
            // floatPanel.Width and floatPanel.Height are still -1 here because the view has not been laid out, so
            // with only PositionProportional set the panel takes its own measured size; .5/.6
            // centres it horizontally and places it slightly below the vertical middle.
            AbsoluteLayout.SetLayoutBounds(floatPanel, new Rectangle(.5, .6, floatPanel.Width, floatPanel.Height));
            // A proportional position is (parent size − panel size) × factor; for example, a
            // 700-high layout with a 480-high panel gives y = 220 × 0.6 = 132.
            AbsoluteLayout.SetLayoutFlags(floatPanel, AbsoluteLayoutFlags.PositionProportional);

            var close = new Label()
            {
                Text = "关闭",
                FontSize = 14,
                TextColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            var closeTap = new TapGestureRecognizer();
            // The command is looked up on the BindingContext the label inherits from the page, not
            // on any carousel item.
            closeTap.SetBinding(TapGestureRecognizer.CommandProperty, "CloseCommand");
            close.GestureRecognizers.Add(closeTap);

            var HouseImage = new Image
            {
                Aspect = Aspect.AspectFill
            };

            _flip = new CarouselViewControl
            {
                WidthRequest = 300,
                HeightRequest = 420,
                CurrentPageIndicatorTintColor = Color.FromHex("#ffa509"),
                IndicatorsTintColor = Color.AntiqueWhite,
                Position = 0,
                InterPageSpacing = 0,
                Orientation = CarouselViewOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions=LayoutOptions.FillAndExpand,
                ShowIndicators=false,
                ItemTemplate = new DataTemplate(() =>
                {
                    // Each carousel page is one CachedImage; AspectFit shows the whole picture
                    // inside the cell without cropping it, and the Memory cache type keeps loaded
                    // images in memory only.
                    var im = new FFImageLoading.Forms.CachedImage
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.Fill,
                        Aspect = Aspect.AspectFit,
                        CacheType = FFImageLoading.Cache.CacheType.Memory
                    };
                    // ImageUrl resolves against each element of CurrentList, not against the page
                    // model.
                    im.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "ImageUrl");
                    return new ContentView
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.Fill,
                        Content = im
                    };
                })
            };
            // Changing CurrentList on the model replaces the images the carousel pages through.
            _flip.SetBinding(CarouselViewControl.ItemsSourceProperty, "CurrentList");

            var name = new Label
            {
                Text="",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            };
            name.SetBinding(Label.TextProperty, "Name");
            var price = new Label
            {
                Text="",
                FontSize = 12,
                TextColor = Color.FromHex("#ff1a09"),
            };
            price.SetBinding(Label.TextProperty, "PriceStr");

            var houseDetail = new Label
            {
                Text="",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            };
            houseDetail.SetBinding(Label.TextProperty, "houseDetail");

            var totalArea = new Label
            {
                Text="",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            };
            totalArea.SetBinding(Label.TextProperty, "TotalArea");

            var toward = new Label
            {
                Text = "",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
            };
            toward.SetBinding(Label.TextProperty, "Toward");

            // Row 1 is the only star row, so the carousel gets whatever height the close label and
            // the two Auto text rows leave. Column 0 sizes to its content, and column 1 takes the
            // rest.
            var HouseInfo = new Grid
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding=10,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star)},
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                },
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = GridLength.Auto},
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                }
            };
            var areaAndToward = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                    {
                        totalArea,
                        toward
                    }
            };
            HouseInfo.Children.Add(close, 1, 0);
            // The arguments are left, right, top and bottom with exclusive ends, so the carousel
            // spans columns 0 and 1 but only row 1.
            HouseInfo.Children.Add(_flip, 0, 2, 1, 2);
            HouseInfo.Children.Add(name, 0, 2);
            HouseInfo.Children.Add(price, 1, 2);
            // Area and orientation share one cell in a horizontal stack, so together they take a
            // single Auto width in column 0.
            HouseInfo.Children.Add(areaAndToward, 0, 3);
            HouseInfo.Children.Add(houseDetail, 1, 3);

            // The model shows or hides the whole overlay through IsVisible; the list underneath
            // stays in place either way.
            floatPanel.SetBinding(StackLayout.IsVisibleProperty, "IsVisible");
            floatPanel.Children.Add(HouseInfo);
        }
    }
}
