/*
 * Builds one list row for a house listing whose binding context is a SecondHandHouse: a title line
 * with the project name and publish date, then a thumbnail with an optional red badge beside three
 * stacked rows of text, tags and prices, and a divider at the bottom. All layout is assembled once
 * in the constructor. After that the row changes only through bindings, which Xamarin.Forms
 * re-evaluates whenever the list assigns a new item to the cell's BindingContext, so a recycled
 * cell needs no refresh code.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel;
namespace FenviVex.Control.HouseSourceCell
{
    public class RentHouseCell : ViewCell
    {
        Label _ProjectNameLabel;
        /// <summary>
        /// Every property setter here compares with Equals first, so assigning the same instance
        /// again raises no PropertyChanged. Replacing a view after construction only swaps the
        /// field; the layout built in the constructor keeps holding the old instance.
        /// </summary>
        public Label ProjectNameLabel
        {
            get { return _ProjectNameLabel; }
            set
            {
                if (Equals(_ProjectNameLabel, value))
                {
                    return;
                }
                _ProjectNameLabel = value;
                OnPropertyChanged("ProjectNameLabel");
            }
        }
        LabelBorder _ProjectNameTypeLabel;
        public LabelBorder ProjectNameTypeLabel
        {
            get { return _ProjectNameTypeLabel; }
            set
            {
                if (Equals(_ProjectNameTypeLabel, value))
                {
                    return;
                }
                _ProjectNameTypeLabel = value;
                OnPropertyChanged("ProjectNameTypeLabel");
            }
        }

        Label _ProjectSecontNameLabel;
        public Label ProjectSecontNameLabel
        {
            get { return _ProjectSecontNameLabel; }
            set
            {
                if (Equals(_ProjectSecontNameLabel, value))
                {
                    return;
                }
                _ProjectSecontNameLabel = value;
                OnPropertyChanged("ProjectSecontNameLabel");
            }
        }

        Label _PublishDateLabel;
        public Label PublishDateLabel
        {
            get { return _PublishDateLabel; }
            set
            {
                if (Equals(_PublishDateLabel, value))
                {
                    return;
                }
                _PublishDateLabel = value;
                OnPropertyChanged("PublishDateLabel");
            }
        }

        FFImageLoading.Forms.CachedImage _ProjectImage;
        public FFImageLoading.Forms.CachedImage ProjectImage
        {
            get { return _ProjectImage; }
            set
            {
                if (Equals(_ProjectImage, value))
                {
                    return;
                }
                _ProjectImage = value;
                OnPropertyChanged("ProjectImage");
            }
        }

        Label _ProjectDetail;
        public Label ProjectDetail
        {
            get { return _ProjectDetail; }
            set
            {
                if (Equals(_ProjectDetail, value))
                {
                    return;
                }
                _ProjectDetail = value;
                OnPropertyChanged("ProjectDetail");
            }
        }

        Label _TotalPrice;
        public Label TotalPrice
        {
            get { return _TotalPrice; }
            set
            {
                if (Equals(_TotalPrice, value))
                {
                    return;
                }
                _TotalPrice = value;
                OnPropertyChanged("TotalPrice");
            }
        }

        Label _UintPriceLabel;
        public Label UintPriceLabel
        {
            get { return _UintPriceLabel; }
            set
            {
                if (Equals(_UintPriceLabel, value))
                {
                    return;
                }
                _UintPriceLabel = value;
                OnPropertyChanged("UintPriceLabel");
            }
        }

        LabelBorder _Tag1;
        public LabelBorder Tag1
        {
            get { return _Tag1; }
            set
            {
                if (Equals(_Tag1, value))
                {
                    return;
                }
                _Tag1 = value;
                OnPropertyChanged("Tag1");
            }
        }

        LabelBorder _Tag2;
        public LabelBorder Tag2
        {
            get { return _Tag2; }
            set
            {
                if (Equals(_Tag2, value))
                {
                    return;
                }
                _Tag2 = value;
                OnPropertyChanged("Tag2");
            }
        }

        TapGestureRecognizer _Detailgesture;
        public TapGestureRecognizer Detailgesture
        {
            get { return _Detailgesture; }
            set
            {
                if (Equals(_Detailgesture, value))
                {
                    return;
                }
                _Detailgesture = value;
                OnPropertyChanged("Detailgesture");
            }
        }
        /// <summary>
        /// Each control is created and bound first, then nested into grids and stacks, because a
        /// view must exist before it can be added to a layout.
        /// </summary>
        public RentHouseCell()
        {
            ProjectNameLabel = new Label() { FontSize = 13, TextColor = Color.FromHex("#333333") };
            // The lambda becomes a property path resolved at run time against whatever item the
            // cell currently shows. A path the item lacks leaves the label at its default instead
            // of throwing.
            ProjectNameLabel.SetBinding<SecondHandHouse>(Label.TextProperty, m => m.ProjectName);

            ProjectNameTypeLabel = new LabelBorder { Margin = new Thickness(3,0,0,0) };
            ProjectNameTypeLabel.SetBinding<SecondHandHouse>(LabelBorder.LabelTextProperty, m => m.ProjectType);
            ProjectNameTypeLabel.SetBinding<SecondHandHouse>(LabelBorder.TintColorProperty, m => m.ProjectTypeColor);

            // Tail truncation keeps a long second name on one line, ending in an ellipsis, so it
            // fits its third of the 75-unit right grid.
            ProjectSecontNameLabel = new Label() { FontSize = 12, TextColor = Color.FromHex("#333333"), LineBreakMode = LineBreakMode.TailTruncation, VerticalOptions = LayoutOptions.StartAndExpand };
            ProjectSecontNameLabel.SetBinding<SecondHandHouse>(Label.TextProperty, m => m.ProjectSecondName);
            // EndAndExpand, together with the Auto column of the title grid, keeps the date at the
            // right edge.
            PublishDateLabel = new Label() { FontSize = 9, TextColor = Color.FromHex("#afafaf"), HorizontalOptions = LayoutOptions.EndAndExpand };
            PublishDateLabel.SetBinding<SecondHandHouse>(Label.TextProperty, m => m.PublishDate);

            ProjectDetail = new Label() { FontSize = 12, TextColor = Color.FromHex("#afafaf"), LineBreakMode = LineBreakMode.TailTruncation };
            ProjectDetail.SetBinding<SecondHandHouse>(Label.TextProperty, m => m.Detail);

            UintPriceLabel = new Label() { FontSize = 12, TextColor = Color.FromHex("#ff1a09"), HorizontalOptions = LayoutOptions.End };
            UintPriceLabel.SetBinding<SecondHandHouse>(Label.TextProperty, m => m.TotalPrice);
            TotalPrice = new Label() { TextColor = Color.FromHex("#ff1a09"), FontSize = 14, VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.FillAndExpand, HorizontalTextAlignment = TextAlignment.End };
            TotalPrice.SetBinding<SecondHandHouse>(Label.TextProperty, m => m.UintPrice);

            // The 3-unit right margin separates the two tags when both are shown.
            Tag1 = new LabelBorder() { Margin = new Thickness(0, 0, 3, 0) };
            Tag1.SetBinding<SecondHandHouse>(LabelBorder.LabelTextProperty, m => m.Tag1);
            Tag1.SetBinding<SecondHandHouse>(LabelBorder.TintColorProperty, m => m.Tag1Color);
            // Visibility is bound to a flag on the item, so a hidden tag takes no space in the
            // horizontal stack.
            Tag1.SetBinding<SecondHandHouse>(LabelBorder.IsVisibleProperty, m => m.Tag1Visible);
            Tag2 = new LabelBorder();
            Tag2.SetBinding<SecondHandHouse>(LabelBorder.LabelTextProperty, m => m.Tag2);
            Tag2.SetBinding<SecondHandHouse>(LabelBorder.TintColorProperty, m => m.Tag2Color);
            Tag2.SetBinding<SecondHandHouse>(LabelBorder.IsVisibleProperty, m => m.Tag2Visible);
            // The star column gives the name all the width left after the Auto column has measured
            // the date, so a long name is squeezed, not the date. The 15-unit right margin mirrors
            // the outer stack's 15-unit left padding.
            var TitleNameActionGrid = new Grid
            {
                Margin = new Thickness(0, 0, 15, 0),
                ColumnSpacing = 0,
                ColumnDefinitions = {
                new ColumnDefinition {Width = new GridLength (1, GridUnitType.Star)},
                new ColumnDefinition {Width = GridLength.Auto},
            }
            };
            TitleNameActionGrid.Children.Add(ProjectNameLabel, 0, 0);
            TitleNameActionGrid.Children.Add(PublishDateLabel, 1, 0);
            // Fixed 100 by 75 container, matching the right grid's 75-unit height.
            var logoGrid1 = new Grid { VerticalOptions = LayoutOptions.StartAndExpand,
                RowDefinitions = new RowDefinitionCollection  {
                    new RowDefinition { Height =new GridLength( 75)},

                },
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition {Width=new GridLength(100)},
                },
                RowSpacing = 0
            };

            // AspectFill crops the picture to fill 100 by 75 without distortion. The same local
            // image shows while the bound source loads and if loading fails.
            ProjectImage = new FFImageLoading.Forms.CachedImage() { HeightRequest = 75,WidthRequest=100 , VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand, Aspect = Aspect.AspectFill, ErrorPlaceholder = "defaultHouse.png", LoadingPlaceholder = "defaultHouse.png" };
            ProjectImage.SetBinding<SecondHandHouse>(FFImageLoading.Forms.CachedImage.SourceProperty, m => m.ProjectImage);
            logoGrid1.Children.Add(ProjectImage, 0, 0);

            var hotLabel = new Label() { Text = "热", FontSize = 11, TextColor = Color.White };
            var hotLabelBg = new StackLayout
            {
                Padding = new Thickness(2, 0, 2, 0),
                BackgroundColor = Color.Red,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children = { hotLabel }
            };
            hotLabelBg.SetBinding<SecondHandHouse>(StackLayout.IsVisibleProperty, m => m.IsHot);
            // The badge goes in the same cell as the image and is added after it, so it is drawn
            // on top. With StartAndExpand it covers only the image's top-left corner. Its
            // visibility follows IsHot.
            logoGrid1.Children.Add(hotLabelBg, 0, 0);

            // Column 0 holds the thumbnail and the star column takes the remaining width. The text
            // rows span columns 1 and 2.
            var rightGrid = new Grid { Margin = new Thickness(0,10,15,0),HeightRequest=75, HorizontalOptions=LayoutOptions.FillAndExpand ,
                ColumnDefinitions = {
                    new ColumnDefinition {Width = GridLength.Auto},
                    new ColumnDefinition {Width = new GridLength (1, GridUnitType.Star)},
                    new ColumnDefinition {Width = GridLength.Auto},
                },
            };
            // Three equal star rows share the 75-unit HeightRequest, so each text row gets roughly
            // a third, less the grid's default row spacing.
            for (var i = 0; i < 3; i++)
            {
                rightGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            }
            // Spanning all three rows lets the thumbnail's 75-unit height line up with the whole
            // grid instead of being confined to the first row.
            Grid.SetColumn(logoGrid1, 0);
            Grid.SetRow(logoGrid1, 0);
            Grid.SetRowSpan(logoGrid1, 3);
            rightGrid.Children.Add(logoGrid1);
            Grid.SetColumn(ProjectSecontNameLabel, 1);
            Grid.SetRow(ProjectSecontNameLabel, 0);
            Grid.SetColumnSpan(ProjectSecontNameLabel, 2);
            rightGrid.Children.Add(ProjectSecontNameLabel);
            // Second row: the detail text followed by the price label with no spacing between
            // them. When space runs short, the detail truncates at its tail.
            var rightGridRow2box = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand, Spacing = 0, Orientation = StackOrientation.Horizontal, Children = { ProjectDetail, UintPriceLabel } };
            Grid.SetColumn(rightGridRow2box, 1);
            Grid.SetRow(rightGridRow2box, 1);
            Grid.SetColumnSpan(rightGridRow2box, 2);
            rightGrid.Children.Add(rightGridRow2box);
            // This Children.Add overload takes the column before the row, so (1, 2) means column
            // 1, row 2. End alignment pins the tags and the price to the bottom of the row. The
            // price label fills and expands, so its end-aligned text sits at the right.
            rightGrid.Children.Add(new StackLayout { VerticalOptions = LayoutOptions.End, Spacing = 0, Orientation = StackOrientation.Horizontal, Children = { Tag1, Tag2, TotalPrice } }, 1, 2);

            Detailgesture = new TapGestureRecognizer();
            Detailgesture.SetBinding<SecondHandHouse>(TapGestureRecognizer.CommandProperty, m => m.DetailCommand);
            Detailgesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

            var horline=UIFactory.CreateHorLine();
            // The 10-unit top margin spaces the divider from the right grid above it.
            horline.Margin = new Thickness(0, 10, 0, 0);
            // The outer stack pads only the left and top, so the divider reaches the right edge
            // while the grids inset themselves with their own right margins. Assigning View is
            // what makes the cell display this tree.
            View = new StackLayout { HorizontalOptions = LayoutOptions.Fill, Spacing = 0, Padding = new Thickness(15, 10, 0, 0), Children = { TitleNameActionGrid, rightGrid, horline } };
        }
    }
}
