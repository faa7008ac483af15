/*
 * A Xamarin.Forms list cell that lays out one new-house listing: a thumbnail with a status badge
 * over its top-left corner, a name with a type tag, a detail and price row, and a bottom row with
 * two tags and a report button. The constructor builds the whole view tree once and, as it goes,
 * stores each control that shows data into the matching property. It then adds a row-wide tap
 * recognizer and calls SetBindings, which ties those controls and both tap recognizers to property
 * paths on the cell's BindingContext. The cell never sets listing data itself; everything comes
 * from the item the list assigns.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Services;

namespace FenviVex.Control.ClientSource
{
    public class MatchNewHouseCell : ViewCell
    {
        StackLayout houseStatuLayout;
        /// <summary>
        /// Same pattern as every property below: object.Equals(a, b) is true for the same instance
        /// or both null, so assigning the current control again does nothing; otherwise the field
        /// is replaced and PropertyChanged is raised with the property's name. Each property is
        /// assigned inside the constructor's initializer, so these notifications fire while the
        /// cell is being built.
        /// </summary>
        public StackLayout HouseStatuLayout
        {
            set
            {
                if (Equals(houseStatuLayout, value))
                {
                    return;
                }
                houseStatuLayout = value;
                OnPropertyChanged("HouseStatuLayout");
            }
            get
            {
                return houseStatuLayout;
            }
        }

        Label houseStatuLabel;
        /// <summary>
        /// Holds the label inside the status badge; SetBindings binds its Text to HouseStatus,
        /// while the badge colour is bound on HouseStatuLayout instead.
        /// </summary>
        public Label HouseStatuLabel
        {
            set
            {
                if (Equals(houseStatuLabel, value))
                {
                    return;
                }
                houseStatuLabel = value;
                OnPropertyChanged("HouseStatuLabel");
            }
            get
            {
                return houseStatuLabel;
            }
        }

        Label houseNameLabel;
        /// <summary>
        /// The listing name, placed first in the top row of the right-hand grid, followed by
        /// HouseTypeLabel.
        /// </summary>
        public Label HouseNameLabel
        {
            set
            {
                if (Equals(houseNameLabel, value))
                {
                    return;
                }
                houseNameLabel = value;
                OnPropertyChanged("HouseNameLabel");
            }
            get
            {
                return houseNameLabel;
            }
        }

        LabelBorder houseTypeLabel;
        /// <summary>
        /// LabelBorder is used here only through LabelTextProperty, TintColorProperty and
        /// IsVisibleProperty, all bound in SetBindings; text and tint both come from the item.
        /// </summary>
        public LabelBorder HouseTypeLabel
        {
            set
            {
                if (Equals(houseTypeLabel, value))
                {
                    return;
                }
                houseTypeLabel = value;
                OnPropertyChanged("HouseTypeLabel");
            }
            get
            {
                return houseTypeLabel;
            }
        }

        Label houseDetailLabel;
        public Label HouseDetailLabel
        {
            set
            {
                if (Equals(houseDetailLabel, value))
                {
                    return;
                }
                houseDetailLabel = value;
                OnPropertyChanged("HouseDetailLabel");
            }
            get
            {
                return houseDetailLabel;
            }
        }

        Label housePriceLabel;
        /// <summary>
        /// The price label uses EndAndExpand, so it is pushed to the right end of the detail row
        /// and the detail text stays on the left.
        /// </summary>
        public Label HousePriceLabel
        {
            set
            {
                if (Equals(housePriceLabel, value))
                {
                    return;
                }
                housePriceLabel = value;
                OnPropertyChanged("HousePriceLabel");
            }
            get
            {
                return housePriceLabel;
            }
        }

        LabelBorder tag1Label;
        /// <summary>
        /// Tag1Label and Tag2Label each get text, colour and visibility from three separate item
        /// properties, so a listing can hide either tag on its own.
        /// </summary>
        public LabelBorder Tag1Label
        {
            set
            {
                if (Equals(tag1Label, value))
                {
                    return;
                }
                tag1Label = value;
                OnPropertyChanged("Tag1Label");
            }
            get
            {
                return tag1Label;
            }
        }

        LabelBorder tag2Label;
        public LabelBorder Tag2Label
        {
            set
            {
                if (Equals(tag2Label, value))
                {
                    return;
                }
                tag2Label = value;
                OnPropertyChanged("Tag2Label");
            }
            get
            {
                return tag2Label;
            }
        }

        Grid report;
        /// <summary>
        /// The report button: a grid whose single cell stacks a background image and a caption,
        /// with ReportGesture attached to the grid itself.
        /// </summary>
        public Grid Report
        {
            set
            {
                if (Equals(report, value))
                {
                    return;
                }
                report = value;
                OnPropertyChanged("Report");
            }
            get
            {
                return report;
            }
        }
        TapGestureRecognizer reportGesture;
        /// <summary>
        /// Kept so SetBindings can bind its Command to the item's ReportCommand; it is created
        /// inline in the Report grid's GestureRecognizers.
        /// </summary>
        public TapGestureRecognizer ReportGesture
        {
            set
            {
                if (Equals(reportGesture, value))
                {
                    return;
                }
                reportGesture = value;
                OnPropertyChanged("ReportGesture");
            }
            get
            {
                return reportGesture;
            }
        }

        TapGestureRecognizer newHouseGesture;
        /// <summary>
        /// The tap recognizer for the whole row, assigned and added to View at the end of the
        /// constructor rather than inside the initializer.
        /// </summary>
        public TapGestureRecognizer NewHouseGesture
        {
            set
            {
                if (Equals(newHouseGesture, value))
                {
                    return;
                }
                newHouseGesture = value;
                OnPropertyChanged("NewHouseGesture");
            }
            get
            {
                return newHouseGesture;
            }
        }

        Image houseImage;
        /// <summary>
        /// The thumbnail; its Source is bound to the item's HouseImage property, not set here.
        /// </summary>
        public Image HouseImage
        {
            set
            {
                if (Equals(houseImage, value))
                {
                    return;
                }
                houseImage = value;
                OnPropertyChanged("HouseImage");
            }
            get
            {
                return houseImage;
            }
        }

        /// <summary>
        /// Builds the view tree in one object initializer. Property assignments inside it, such as
        /// HouseImage = new Image{...}, both store the control and pass it on as the child, so
        /// every property is non-null by the time SetBindings runs.
        /// </summary>
        public MatchNewHouseCell()
        {
            // Separator added as the root stack's last child, under the listing row. The 15 left
            // margin indents it to line up with the row content, and the top and bottom 15 add
            // vertical space around it.
            var horLine = UIFactory.CreateHorLine();
            horLine.Margin = new Thickness(15, 15, 0, 15);

            // The root is a vertical stack with zero spacing: the 75-high listing row first, then
            // horLine.
            View = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    new StackLayout
                    {
                        // Fixed height of 75 matches the thumbnail's 75 height and the image
                        // grid's single 75 row, so the row is exactly one picture tall.
                        HeightRequest = 75,
                        Spacing = 0,
                        Orientation = StackOrientation.Horizontal,
                        Margin = new Thickness(15, 0, 15, 0),
                        Children =
                        {
                            new Grid
                            {
                                // One 75 by 100 cell holds both the image and HouseStatuLayout at
                                // 0,0. Grid draws later children on top, so the badge sits over
                                // the image, and its Start options keep it at its own size in the
                                // top-left corner instead of stretching over the picture.
                                VerticalOptions = LayoutOptions.StartAndExpand,
                                RowDefinitions =
                                {
                                    new RowDefinition{ Height = 75 }
                                },
                                ColumnDefinitions =
                                {
                                    new ColumnDefinition { Width = 100 }
                                },
                                RowSpacing = 0,

                                Children =
                                {
                                    {
                                        HouseImage = new Image
                                        {
                                            HeightRequest =75,
                                            WidthRequest=100,
                                            Aspect=Aspect.Fill,
                                            VerticalOptions = LayoutOptions.StartAndExpand,
                                            HorizontalOptions = LayoutOptions.StartAndExpand, 
                                        },0,0
                                    },
                                    {
                                        HouseStatuLayout = new StackLayout
                                        {
                                            VerticalOptions = LayoutOptions.StartAndExpand,
                                            HorizontalOptions = LayoutOptions.StartAndExpand, 
                                            Children =
                                            {
                                                (HouseStatuLabel = new Label
                                                {
                                                    Text = "期房",
                                                    FontSize =11,
                                                    TextColor=Color.White
                                                })

                                    }
                                        },
                                    0,0
                                    },
                                }
                            },
                        
                            new Grid{      VerticalOptions = LayoutOptions.Fill,
                                 HorizontalOptions = LayoutOptions.FillAndExpand,
                                Margin =new Thickness(6,0,0,0),
                                RowDefinitions = {
                                    new RowDefinition{Height=new GridLength(1,GridUnitType.Star)},
                                    new RowDefinition{Height=new GridLength(1,GridUnitType.Star)},
                                    new RowDefinition{Height=GridLength.Auto},
                                },
                                RowSpacing =0,
                                Children = {
                                    {     
                                    new StackLayout{Orientation = StackOrientation.Horizontal,Children = { 
                                        (HouseNameLabel=new Label{
                                                    TextColor = Color.FromHex("#333333"),
                                            VerticalOptions=LayoutOptions.Start,
                                            FontSize =13,
                                        }),

                                        (HouseTypeLabel=new LabelBorder{
                                            VerticalOptions=LayoutOptions.Start,
                                            Margin =new Thickness(2,0,0,0),
                                        }),}},
                                        0,0
                                    },
                                    {  new StackLayout{Orientation = StackOrientation.Horizontal,Children = {
                                        (HouseDetailLabel=new Label{ TextColor=Color.FromHex("#afafaf"),FontSize=12,
                                           VerticalOptions=LayoutOptions.Start,
                                            Margin =new Thickness(0,3,0,3)
                                        }),    (HousePriceLabel =new Label{
                                            TextColor = Color.FromHex("#ff1a09"),
                                            HorizontalOptions=LayoutOptions.EndAndExpand,
                                            FontSize =13,
                                            VerticalOptions=LayoutOptions.Start,
                                        }),}},
                                        0,1
                                    }
                                     ,{  new StackLayout
                                         {
                                             // The third row of the right-hand grid: its height is
                                             // Auto, so this stack's 25 height request decides it,
                                             // and the two star rows above split what remains of
                                             // the 75 evenly. On iOS the top margin is 8; on other
                                             // platforms it is 1. Left 6 and bottom 5 are the same
                                             // on both.
                                             Margin = Device.OS == TargetPlatform.iOS ? new Thickness(6,8,0,5):new Thickness(6,1,0,5),
                                             Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.EndAndExpand,  Spacing = 0,HeightRequest=25,
                                Children =
                                {
                                    (Tag1Label = new LabelBorder
                                    {
                                        VerticalOptions = LayoutOptions.EndAndExpand
                                    }),
                                    (Tag2Label = new LabelBorder
                                    {  Margin =new Thickness(8,0,0,0),VerticalOptions = LayoutOptions.EndAndExpand}),
                                    (Report =new Grid
                                        {
                                            HeightRequest =27,
                                            RowSpacing =0,
                                            VerticalOptions=LayoutOptions.Start,
                                           HorizontalOptions=LayoutOptions.EndAndExpand,
                                            Children =
                                            {
                                                {
                                                    new Image
                                                    {
                                                        // Background of the report button, 54 wide, in the
                                                        // same grid cell as the caption, which is added
                                                        // after it and so drawn on top; both are centred,
                                                        // and the tap recognizer sits on the grid so a tap
                                                        // on either reaches ReportGesture.
                                                        Source = "buttonBg.png",
                                                        WidthRequest =54,
                                                        Aspect =Aspect.AspectFill,
                                                        VerticalOptions = LayoutOptions.Center,
                                                        HorizontalOptions = LayoutOptions.Center,
                                                    }, 0,0
                                                },
                                                {
                                                    new Label {
                                                        // The caption is fixed text and, unlike the other
                                                        // labels, is not bound.
                                                        Text = "报备",
                                                        FontSize = 12,
                                                        TextColor = Color.White,
                                                         VerticalOptions = LayoutOptions.Center,
                                                    HorizontalOptions = LayoutOptions.Center,
                                                    }, 0,0
                                                }
                                            },
                                          GestureRecognizers=
                                            {
                                              ( ReportGesture =new TapGestureRecognizer())
                                            },
                                        })
                                }
                            },
                                        0,2}
                                    }
                                }
                            
                        }
                    },
                    horLine
                },

            };

            // The assignment stores the recognizer in NewHouseGesture and passes the same instance
            // to Add, so the binding made in SetBindings is on the recognizer actually attached to
            // the row.
            View.GestureRecognizers.Add(NewHouseGesture = new TapGestureRecognizer());
            // Must come last: SetBindings calls SetBinding on every stored property, so any
            // property still null would fail.
            SetBindings();
        }
        /// <summary>
        /// Every Binding here has no Source, so it resolves against the cell's BindingContext,
        /// which the cell passes down to View and its children. The list's item type therefore has
        /// to expose these exact names, including the underscore forms Tag1_Color and Tag2_Color.
        /// The paths are fixed strings, so renaming a property on the item breaks its binding
        /// without a compile error.
        /// </summary>
        private void SetBindings()
        {
            HouseImage.SetBinding(Image.SourceProperty, new Binding("HouseImage"));
            this.HouseStatuLabel.SetBinding(Label.TextProperty, new Binding("HouseStatus"));
            // The badge colour is bound on the layout's BackgroundColor, not on the label, so the
            // colour fills the whole badge behind the status text.
            this.HouseStatuLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding("HouseStatusColor"));
            this.HouseNameLabel.SetBinding(Label.TextProperty, new Binding("HouseName"));
            this.HouseTypeLabel.SetBinding(LabelBorder.LabelTextProperty, new Binding("HouseType"));
            this.HouseTypeLabel.SetBinding(LabelBorder.TintColorProperty, new Binding("HouseTypeColor"));
            this.HouseDetailLabel.SetBinding(Label.TextProperty, new Binding("HouseDetail"));
            this.HousePriceLabel.SetBinding(Label.TextProperty, new Binding("HousePrice"));
            this.Tag1Label.SetBinding(LabelBorder.LabelTextProperty, new Binding("Tag1"));
            this.Tag2Label.SetBinding(LabelBorder.LabelTextProperty, new Binding("Tag2"));
            // Visibility is bound separately from text, so an item can hide an empty tag; a hidden
            // Tag1Label takes no space, and Tag2Label moves left, keeping its own 8 left margin.
            this.Tag1Label.SetBinding(LabelBorder.IsVisibleProperty, new Binding("Tag1Visible"));
            this.Tag2Label.SetBinding(LabelBorder.IsVisibleProperty, new Binding("Tag2Visible"));
            this.Tag1Label.SetBinding(LabelBorder.TintColorProperty, new Binding("Tag1_Color"));
            this.Tag2Label.SetBinding(LabelBorder.TintColorProperty, new Binding("Tag2_Color"));
            // ReportCommand is read from the row's item, not from the page, so each item must
            // carry the command. The "." path binds the parameter to the item itself, so the
            // command gets the listing that was tapped.
            this.ReportGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ReportCommand"));
            this.ReportGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            // Same scheme for the whole row: a tap runs the item's HouseDetailCommand with the
            // item as parameter.
            this.NewHouseGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("HouseDetailCommand"));
            this.NewHouseGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

        }
    }
}
