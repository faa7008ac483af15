/*
 * Shows the completion screen after a house listing is entered: an icon, a success message and the
 * listing number, then two tappable rows and an advertisement image, all in a scroll view under
 * the title bar. Everything dynamic comes from bindings on the SucessPageModel context. Number
 * fills the number label and AdImage the picture. GoAdCommand, GoDetailCommand and UpLoadCommand
 * run when the ad or a row is tapped. Each row is a grid cell covered by a transparent box from
 * CreateBox that carries its tap recognizer.
 */
using FenviVex.Common;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using Xamarin.Forms;
using FenviVex.Control.HouseSourceCell;
namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
    public class SucessPage : BaseContentPage
    {


        public SucessPageModel ViewModel
        {
            get
            {
                // Null when BindingContext is unset or of another type.
                return BindingContext as SucessPageModel;
            }
        }
        public SucessPage()
        {


            BackgroundColor = Color.White;

            TitleName = "录入完成";
			titleThickness = new Thickness(0, 0, 40, 0);
			InitTitleLayout();

            var image = new Image()
            {
                Source = "complete.png",
                WidthRequest = 50,
                HeightRequest = 34,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 32, 0, 25)
            };

            var label = new Label()
            {
                Text = "房源录入成功",
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 0, 10),
                TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                FontSize = 18,
            };

            var label1 = new Label()
            {
                Text = "房源编号",
                HorizontalOptions = LayoutOptions.Center,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                FontSize = 12
            };
            var label2 = new Label()
            {

                HorizontalOptions = LayoutOptions.Center,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                FontSize = 12
            };
            // Stays empty until the context provides Number; label1 and label2 sit side by side in
            // the horizontal stat row.
            label2.SetBinding(Label.TextProperty, "Number");


            var stat = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 15),
                Children = {
                    label1,
                    label2
                }
            };


            // EndAndExpand asks for the stack's spare height and places the image at the end of
            // it.
            var adImage = new Image()
            {
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 125,
                Margin = new Thickness(15, 20, 15, 10)
            };

            adImage.SetBinding(Image.SourceProperty, "AdImage");

            var gestureRecognizer_huaban = new TapGestureRecognizer();
            // Tapping the ad runs GoAdCommand from the context; with no such command the tap does
            // nothing.
            gestureRecognizer_huaban.SetBinding(TapGestureRecognizer.CommandProperty, "GoAdCommand");
            adImage.GestureRecognizers.Add(gestureRecognizer_huaban);



            var tableViewGrid = new Grid();
            tableViewGrid.Margin = new Thickness(15, 0, 0, 0);
            // Three columns: the caption sized to its content, the arrow taking the rest, and a
            // fixed 15-unit gap on the right.
            tableViewGrid.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(15)}

            };


            // Two passes add four rows: rows 0 and 2 are 45 high for the tappable entries, and
            // rows 1 and 3 size to their divider lines.
            for (int i = 0; i < 2; i++)
            {
                tableViewGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
                tableViewGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            tableViewGrid.Children.Add(UIFactory.CreateLabel("查看详情"), 0, 0);
            tableViewGrid.Children.Add(UIFactory.CreateNextImage(), 1, 0);
            // Add(view, left, right, top, bottom) uses exclusive ends, so 0, 3, 1, 2 spans all
            // three columns of row 1.
            tableViewGrid.Children.Add(UIFactory.CreateHorLine(), 0, 3, 1, 2);
            var box1 = CreateBox();

            // Added after the caption and arrow, so it lies on top of them across all of row 0 and
            // catches a tap anywhere in the row.
            tableViewGrid.Children.Add(box1, 0, 3, 0, 1);


            var gestureRecognizer = new TapGestureRecognizer();
            gestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoDetailCommand");

            box1.GestureRecognizers.Add(gestureRecognizer);




            // The second entry repeats the same pattern in rows 2 and 3 for the upload action.
            tableViewGrid.Children.Add(UIFactory.CreateLabel("上传实勘"), 0, 2);
            tableViewGrid.Children.Add(UIFactory.CreateNextImage(), 1, 2);
            tableViewGrid.Children.Add(UIFactory.CreateHorLine(), 0, 3, 3, 4);
            var box2 = CreateBox();
            tableViewGrid.Children.Add(box2, 0, 3, 2, 3);

            var gestureRecognizer_upload = new TapGestureRecognizer();
            gestureRecognizer_upload.SetBinding(TapGestureRecognizer.CommandProperty, "UpLoadCommand");

            box2.GestureRecognizers.Add(gestureRecognizer_upload);


            // A gray strip 10 high separates the summary from the action rows, and the scroll
            // keeps the ad reachable on short screens.
            var scroll = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = new StackLayout
                {
                    Children =
                    {
                        image,
                        label,
                        stat,
                        new BoxView
                        { 
                            HeightRequest = 10,
                            BackgroundColor = Color.FromHex ("#efefef"),
                            HorizontalOptions = LayoutOptions.FillAndExpand
                        },
                        tableViewGrid,
                        adImage
                    }
                }
            };


            var layout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    baseLayout,
                    scroll

                }
            };


            Content = layout;
        }


        /// <summary>
        /// Returns a new transparent box on each call, because one view can be placed in only one
        /// parent; it fills its cell without hiding what lies beneath.
        /// </summary>
        public BoxView CreateBox()
        {
            var box = new BoxView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };
            return box;
        }
    }
}
