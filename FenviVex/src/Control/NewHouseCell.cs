/*
 * Builds one list row for a new-house listing as a Xamarin.Forms ViewCell. The constructor creates
 * every control and lays them out: a fixed 100x75 picture with a status badge over it, and next to
 * it a three-row text grid (name, detail and price, then tags and a tap area). SetBindings runs
 * only after all controls exist and binds them to properties of the row's BindingContext item. Two
 * tap recognizers send that whole item as the parameter of a bound command.
 */
using System;
using Xamarin.Forms;
using FFImageLoading.Forms;
using FenviVex.Common;
using FenviVex.Services;

namespace FenviVex.Control
{
    public class NewHouseCell : ViewCell
    {
        public NewHouseCell()
        {
            // Outer horizontal row; its 75 height matches the picture grid's single 75-high row
            // and the image's HeightRequest, so changing one of these without the others makes the
            // picture clip or leave a gap.
            var vert = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(15, 0, 15, 0),
                Spacing = 0,
                HeightRequest = 75
            };

            // Single-cell grid (100 wide, 75 high) that stacks the picture and the status badge in
            // the same cell.
            var house = new Grid()
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
            };

            house.RowDefinitions = new RowDefinitionCollection
            {
                   new RowDefinition { Height = 75 }
            };

            house.ColumnDefinitions = new ColumnDefinitionCollection
            {
                   new ColumnDefinition { Width = 100 }
            };
            house.RowSpacing = 0;

            // Error and loading placeholders use the same bundled image, so a row shows that
            // picture both while the remote image downloads and when it fails.
            HouseImage = new CachedImage
            {
                HeightRequest = 75,
                WidthRequest = 100,
                Aspect = Aspect.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                ErrorPlaceholder = "defaultHouse.png",
                LoadingPlaceholder = "defaultHouse.png"
            };
            // The picture is added before the badge layout below, so the badge, sharing cell
            // (0,0), draws on top of it.
            house.Children.Add(HouseImage, 0, 0);

            // The literal text is only an initial value; SetBindings later binds Text to
            // HouseStatus, which replaces it once a BindingContext is set.
            HouseStatuLabel = new Label
            {
                Text = "期房",
                FontSize = 11,
                TextColor = Color.White
            };

            // EndAndExpand on both axes pushes the badge to the bottom-right corner of the
            // picture; its background colour comes from the HouseStatusColor binding.
            HouseStatuLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Children = { HouseStatuLabel }
            };
            house.Children.Add(HouseStatuLayout, 0, 0);
            vert.Children.Add(house);


            // Right-hand text grid; the left margin of 6 separates it from the picture.
            // FillAndExpand lets it take the width left after the fixed 100-wide picture.
            var grid = new Grid()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(6, 0, 0, 0),
                RowSpacing = 0,
            };

            // Rows 0 and 1 split the leftover height evenly, while row 2 sizes to its content (the
            // 25-high tag strip). For example, with 75 height and a 25-high row 2, rows 0 and 1
            // get 25 each.
            grid.RowDefinitions = new RowDefinitionCollection
            {
                   new RowDefinition { Height = new GridLength(1, GridUnitType.Star)},
                   new RowDefinition { Height = new GridLength(1, GridUnitType.Star)},
                   new RowDefinition { Height = GridLength.Auto },
            };

            HouseNameLabel = new Label
            {
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 13
            };

            // Name goes in row 0; tail truncation keeps long names on one line inside the fixed
            // row height.
            grid.Children.Add(HouseNameLabel,0, 0);

            // EndAndExpand pushes the price to the right end of the horizontal stack it shares
            // with the detail label.
            HousePriceLabel = new Label
            {
                TextColor = Color.FromHex("#ff1a09"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 13,
                VerticalOptions = LayoutOptions.Start
            };

            HouseDetailLabel = new Label
            {
                TextColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.Start,
                FontSize = 12,
                Margin = new Thickness(0, 3, 0, 3)
            };

            // Detail and price share row 1 in one horizontal stack, detail first and price after
            // it.
            grid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { HouseDetailLabel, HousePriceLabel }
            },0, 1);

            // Tap area built from a background image with a label laid over it in the same cell;
            // later children draw above earlier ones, so the label appears over the image.
            Report = new Grid
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 27,
                RowSpacing = 0,
            };

            Report.Children.Add(new Image
            {
                Source = "buttonBg.png",
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 54
            },0, 0);

            Report.Children.Add(new Label
            {
                Text = "报备",
                FontSize = 12,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            },0, 0);

            // This recognizer is attached to the tap area only; its command and parameter are
            // bound in SetBindings.
            ReportGesture = new TapGestureRecognizer();
            Report.GestureRecognizers.Add(ReportGesture);


            Tag1Label = new LabelBorder
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
            };

            // The left margin of 8 leaves a gap between the two tags; the first tag has none so it
            // lines up with the text above.
            Tag2Label = new LabelBorder
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(8, 0, 0, 0),
            };

            // Bottom strip in row 2: the two tags, then the tap area. Each tag's visibility is
            // bound separately, so either can be hidden while the strip stays put.
            grid.Children.Add(new StackLayout
            {
                Orientation= StackOrientation.Horizontal,
                VerticalOptions= LayoutOptions.EndAndExpand,
                Spacing = 0,
                HeightRequest = 25,
                Children = { Tag1Label, Tag2Label, Report }
            },0, 2);

            vert.Children.Add(grid);

            // Created here but attached at the end to the whole row's stack, so a tap anywhere in
            // the row fires its bound command.
            NewHouseGesture = new TapGestureRecognizer();
            var line = UIFactory.CreateHorLine();
            // Left margin 15 lines the separator up with the row's 15 horizontal margin; the 15
            // top and bottom margins add space around it.
            line.Margin = new Thickness(15, 15, 0, 15);

            var stackLayout = new StackLayout { Spacing = 0, Padding = new Thickness(0, 10, 0, 10), Children = { vert, line } };
            // Must run after every control above has been assigned: SetBindings calls SetBinding
            // on each property without null checks, so calling it earlier throws a
            // NullReferenceException.
            SetBindings();
            stackLayout.GestureRecognizers.Add(NewHouseGesture);
            View = stackLayout;
        }

        StackLayout _HouseStatuLayout;
        /// <summary>
        /// Each property below follows the same pattern: assigning an equal value does nothing, and
        /// a new value raises PropertyChanged with the property's name. A setter only swaps the
        /// stored reference. It does not put the new control into the layout or rebind it, so a
        /// control replaced after construction is neither displayed nor bound.
        /// </summary>
        public StackLayout HouseStatuLayout
        {
            get { return _HouseStatuLayout;}
            set
            {
                if (object.Equals(_HouseStatuLayout, value))
                {
                    return;
                }
                _HouseStatuLayout = value;
                OnPropertyChanged("HouseStatuLayout");
            }
        }


        Label _HouseStatuLabel;
        public Label HouseStatuLabel
        {
            get { return _HouseStatuLabel; }
            set
            {
                if (object.Equals(_HouseStatuLabel, value))
                {
                    return;
                }
                _HouseStatuLabel = value;
                OnPropertyChanged("HouseStatuLabel");
            }
        }

        Label _HouseNameLabel;
        public Label HouseNameLabel
        {
            get { return _HouseNameLabel; }
            set
            {
                if (object.Equals(_HouseNameLabel, value))
                {
                    return;
                }
                _HouseNameLabel = value;
                OnPropertyChanged("HouseNameLabel");
            }
        }
        LabelBorder _HouseTypeLabel;
        public LabelBorder HouseTypeLabel
        {
            get { return _HouseTypeLabel; }
            set
            {
                if (object.Equals(_HouseTypeLabel, value))
                {
                    return;
                }
                _HouseTypeLabel = value;
                OnPropertyChanged("HouseTypeLabel");
            }
        }
        Label _HouseDetailLabel;
        public Label HouseDetailLabel
        {
            get { return _HouseDetailLabel; }
            set
            {
                if (object.Equals(_HouseDetailLabel, value))
                {
                    return;
                }
                _HouseDetailLabel = value;
                OnPropertyChanged("HouseDetailLabel");
            }
        }
        Label _HousePriceLabel;
        public Label HousePriceLabel
        {
            get { return _HousePriceLabel; }
            set
            {
                if (object.Equals(_HousePriceLabel, value))
                {
                    return;
                }
                _HousePriceLabel = value;
                OnPropertyChanged("HousePriceLabel");
            }
        }

        LabelBorder _Tag1Label;
        public LabelBorder Tag1Label
        {
            get { return _Tag1Label; }
            set
            {
                if (object.Equals(_Tag1Label, value))
                {
                    return;
                }
                _Tag1Label = value;
                OnPropertyChanged("Tag1Label");
            }
        }
        LabelBorder _Tag2Label;
        public LabelBorder Tag2Label
        {
            get { return _Tag2Label; }
            set
            {
                if (object.Equals(_Tag2Label, value))
                {
                    return;
                }
                _Tag2Label = value;
                OnPropertyChanged("Tag2Label");
            }
        }

        Grid _Report;
        public Grid Report
        {
            get { return _Report; }
            set
            {
                if (object.Equals(_Report, value))
                {
                    return;
                }
                _Report = value;
                OnPropertyChanged("Report");
            }
        }


        #region Gesture
        TapGestureRecognizer _ReportGesture;
        public TapGestureRecognizer ReportGesture
        {
            get { return _ReportGesture; }
            set
            {
                if (object.Equals(_ReportGesture, value))
                {
                    return;
                }
                _ReportGesture = value;
                OnPropertyChanged("ReportGesture");
            }
        }

        TapGestureRecognizer _NewHouseGesture;
        public TapGestureRecognizer NewHouseGesture
        {
            get { return _NewHouseGesture; }
            set
            {
                if (object.Equals(_NewHouseGesture, value))
                {
                    return;
                }
                _NewHouseGesture = value;
                OnPropertyChanged("NewHouseGesture");
            }
        }
        #endregion

        CachedImage _HouseImage;
        public CachedImage HouseImage
        {
            get { return _HouseImage; }
            set
            {
                if (object.Equals(_HouseImage, value))
                {
                    return;
                }
                _HouseImage = value;
                OnPropertyChanged("HouseImage");
            }
        }

        /// <summary>
        /// Paths resolve against the cell's BindingContext, usually the list item, so the item type
        /// has to expose these property names. A missing name leaves that control at its default
        /// instead of throwing. Every value binding is OneWay, from item to view.
        /// </summary>
        private void SetBindings()
        {
            // The trailing nulls are converter, converter parameter and string format, so values
            // are used as the item provides them.
            HouseImage.SetBinding(CachedImage.SourceProperty, new Binding("HouseImage", BindingMode.OneWay, null, null, null));

            HouseStatuLabel.SetBinding(Label.TextProperty, new Binding("HouseStatus", BindingMode.OneWay, null, null, null));
            // The badge colour is bound on the layout, not the label, so the colour fills the
            // badge around the text.
            HouseStatuLayout.SetBinding(StackLayout.BackgroundColorProperty, new Binding("HouseStatusColor", BindingMode.OneWay, null, null, null));


            HouseNameLabel.SetBinding(Label.TextProperty, new Binding("HouseName", BindingMode.OneWay, null, null, null));
            HouseDetailLabel.SetBinding(Label.TextProperty, new Binding("HouseDetail", BindingMode.OneWay, null, null, null));
            HousePriceLabel.SetBinding(Label.TextProperty, new Binding("HousePrice", BindingMode.OneWay, null, null, null));
            Tag1Label.SetBinding(LabelBorder.LabelTextProperty, new Binding("Tag1", BindingMode.OneWay, null, null, null));
            Tag2Label.SetBinding(LabelBorder.LabelTextProperty, new Binding("Tag2", BindingMode.OneWay, null, null, null));


            // Tag visibility is bound apart from the tag text, so the item decides whether a tag
            // shows, whatever its text.
            Tag1Label.SetBinding(LabelBorder.IsVisibleProperty, new Binding("Tag1Visible", BindingMode.OneWay, null, null, null));
            Tag2Label.SetBinding(LabelBorder.IsVisibleProperty, new Binding("Tag2Visible", BindingMode.OneWay, null, null, null));

            Tag1Label.SetBinding(LabelBorder.TintColorProperty, new Binding("Tag1_Color", BindingMode.OneWay, null, null, null));
            Tag2Label.SetBinding(LabelBorder.TintColorProperty, new Binding("Tag2_Color", BindingMode.OneWay, null, null, null));


            // The command comes from the item itself, so each row can carry its own command
            // object.
            ReportGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ReportCommand", BindingMode.OneWay, null, null, null));
            // Path "." binds to the BindingContext itself, so the command receives the whole
            // tapped item as its parameter. The sixth null is the binding source, which makes the
            // binding use the BindingContext.
            ReportGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(".", BindingMode.Default, null, null, null, null));

            // Same pattern as the tap area, but for the whole-row recognizer attached in the
            // constructor.
            NewHouseGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("HouseDetailCommand", BindingMode.OneWay, null, null, null));
            NewHouseGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(".", BindingMode.Default, null, null, null, null));
        }
    }
}
