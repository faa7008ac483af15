/*
 * Builds a ViewCell for one house item: a 100×75 cached photo on the left and, to its right, a
 * name, a detail line, and a price row that ends with a tappable 报备 button. The constructor
 * creates every control, assigning most of them through change-notifying properties, then wraps
 * the row and a separator line in an outer stack and calls SetBindings. SetBindings ties the
 * controls to AbroadHouseData members on the cell's BindingContext, so the text, image, unit
 * visibility and price font size all come from the bound item. Two tap recognizers pass that bound
 * item as the command parameter: the one on the button invokes ReportCommand, and the one on the
 * outer stack invokes HouseDetailCommand.
 */
using System;

using Xamarin.Forms;
using FenviVex.Services.AbroadHouseSource;
using FFImageLoading.Forms;

namespace FenviVex.Pages.AbroadHouseSource.Views
{
    public class AbroadHouseCell : ViewCell
    {
        
        /// <summary>
        /// Backing field for HouseNameLabel; like the other backing fields here, it is assigned
        /// only through its property, and that happens in the constructor.
        /// </summary>
        Label houseNameLabel;
		/// <summary>
		/// Each wrapper property in this class skips the assignment when object.Equals reports the
		/// new value equal to the current one; otherwise it stores the value and raises
		/// OnPropertyChanged with the property's name. Because the constructor builds the controls
		/// through these setters, each property raises one notification as its control is created.
		/// </summary>
		public Label HouseNameLabel
		{ 
            get{ 
				return houseNameLabel; 
			}
			set 
			{ 
				if (object.Equals(houseNameLabel, value)) 
					return; 
				
				houseNameLabel = value; 
				OnPropertyChanged("HouseNameLabel");
			} 
		}

        Label houseDetailLabel;
		public Label HouseDetailLabel
		{ 
            get{ 
				return houseDetailLabel; 
			}
			set 
			{ 
				if (object.Equals(houseDetailLabel, value)) 
					return; 
				
				houseDetailLabel = value; 
				OnPropertyChanged("HouseDetailLabel");
			} 
		}

        Label housePriceLabel;
		/// <summary>
		/// The price text and its font size both come from the bound item (see SetBindings), so the
		/// 16 given in the layout applies only until a BindingContext supplies FontSize.
		/// </summary>
		public Label HousePriceLabel
		{ 
            get{ 
				return housePriceLabel; 
			}
			set 
			{ 
				if (object.Equals(housePriceLabel, value)) 
					return; 
				
				housePriceLabel = value; 
				OnPropertyChanged("HousePriceLabel");
			} 
		}


		StackLayout housePriceStackL;
		/// <summary>
		/// Horizontal group of the ¥ label, the price label and the 万起 label in the bottom row,
		/// placed to the left of the Report button.
		/// </summary>
		public StackLayout HousePriceStackL
		{ 
			get{ 
				return housePriceStackL; 
			}
			set 
			{ 
				if (object.Equals(housePriceStackL, value)) 
					return; 

				housePriceStackL = value; 
				OnPropertyChanged("HousePriceStackL");
			} 
		}

        Grid report;
		/// <summary>
		/// The 27-high button grid in the bottom row; its background image and 报备 text share cell
		/// 0,0, and ReportGesture is attached to it.
		/// </summary>
		public Grid Report
		{ 
			get{ 
				return report; 
			}
			set 
			{ 
				if (object.Equals(report, value)) 
					return; 
				
				report = value; 
				OnPropertyChanged("Report");
			} 
		}

        TapGestureRecognizer reportGesture;
		/// <summary>
		/// Attached only to the Report grid, so ReportCommand fires from taps on the button.
		/// </summary>
		public TapGestureRecognizer ReportGesture
		{ 
			get{ 
				return reportGesture; 
			}
			set 
			{ 
				if (object.Equals(reportGesture, value)) 
					return; 
				
				reportGesture = value; 
				OnPropertyChanged("ReportGesture");
			} 
		}

        TapGestureRecognizer newHouseGesture;
		/// <summary>
		/// Created after the layout tree and attached to the outer stack at the end of the
		/// constructor.
		/// </summary>
		public TapGestureRecognizer NewHouseGesture
		{ 
			get{ 
				return newHouseGesture; 
			}
			set 
			{ 
				if (object.Equals(newHouseGesture, value)) 
					return; 
				
				newHouseGesture = value; 
				OnPropertyChanged("NewHouseGesture");
			} 
		}

        CachedImage houseImage;
		/// <summary>
		/// Its Source is bound to the item's HouseImage member; the placeholder image covers
		/// loading and failed loads.
		/// </summary>
		public CachedImage HouseImage
		{ 
			get{ 
				return houseImage; 
			}
			set 
			{ 
				if (object.Equals(houseImage, value)) 
					return; 
				
				houseImage = value; 
				OnPropertyChanged("HouseImage");
			} 
		}

        public AbroadHouseCell()
        {

            // Top row, 78 high with 15 units of margin on each side: the image grid on the left
            // and a text grid that expands into the remaining width, offset 6 from the image.
            StackLayout headCell = new StackLayout()
            {
                HeightRequest = 78,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(15, 0, 15, 0),
                Children =
                {
                    new Grid(){
                        // Start keeps the 75-high image grid at the top of the 78-high row,
                        // leaving 3 units below it.
                        VerticalOptions = LayoutOptions.Start,
                        RowDefinitions = {
                            new RowDefinition(){
                                Height = 75,
                            },
                        },
                        ColumnDefinitions = {
                            new ColumnDefinition(){
                                // The single 100-wide column and 75-high row match the
                                // CachedImage's requested size; that image shows defaultHouse.png
                                // while loading and on error, and it caches to disk for one
                                // minute.
                                Width = 100,
                            },
                        },
                        RowSpacing = 0,
                        Children = {
                            {HouseImage = new CachedImage(){

                                    HeightRequest = 75,
                                    WidthRequest = 100,
                                    Aspect = Aspect.Fill,
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    HorizontalOptions = LayoutOptions.StartAndExpand,
                                    ErrorPlaceholder = "defaultHouse.png",
                                    LoadingPlaceholder = "defaultHouse.png",
                                    CacheType = FFImageLoading.Cache.CacheType.Disk,
                                    CacheDuration = TimeSpan.FromMinutes(1),
                                },0,0},
                        },
                    },

                    new Grid(){
                        VerticalOptions = LayoutOptions.Fill,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Margin = new Thickness(6, 0,0,0),
                        RowSpacing = 0,
                        RowDefinitions = {
                            new RowDefinition () { Height = new GridLength (1, GridUnitType.Star) },
                            new RowDefinition () { Height = new GridLength (1, GridUnitType.Star) },
                            new RowDefinition () { Height = GridLength.Star },
                        },
                        Children = {
                            {
                                this.HoseStackLay = new StackLayout(){
                                    VerticalOptions = LayoutOptions.Start,
                                    Spacing = 10,
                                    Children = {
                                        (HouseNameLabel = new Label(){
                                            TextColor = Color.FromHex("#333333"),
                                            HorizontalOptions = LayoutOptions.Start,
                                            VerticalOptions=LayoutOptions.CenterAndExpand,
                                            LineBreakMode = LineBreakMode.TailTruncation,
                                            FontSize = 13,
                                        }),
                                    },
                                }, 0,0
                            },
                            {
                                new StackLayout(){
                                    // Row 1 of the text grid; its three rows are each one star, so
                                    // the name, detail and price rows each get a third of the
                                    // grid's height.
                                    Orientation = StackOrientation.Horizontal,
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    Children = {
                                        (HouseDetailLabel = new Label(){ 
                                            TextColor = Color.FromHex("#afafaf"),
                                            VerticalOptions = LayoutOptions.Start,
                                            FontSize = 12,
                                            VerticalTextAlignment = TextAlignment.Start,
                                            Margin = new Thickness(0,0,0,6),
                                        }),
                                    },
                                }, 0, 1
                            },
                            {
                                new StackLayout(){
                                    // Row 2 holds the price group and the Report button;
                                    // EndAndExpand on Report takes the leftover width, so the
                                    // button sits at the right end while the price stays at the
                                    // left.
                                    Orientation = StackOrientation.Horizontal,
                                    VerticalOptions = LayoutOptions.End,
                                    Spacing = 0,
                                    Children = {
                                        (HousePriceStackL = new StackLayout(){
                                            Orientation = StackOrientation.Horizontal,
                                            VerticalOptions = LayoutOptions.End,
                                            Spacing = 2,
                                            Children = {
                                                (unitLab1 = SetUnitStrLabelFunc("¥", 14, LayoutOptions.Start, new Thickness(0,0,0,1))),
                                                (HousePriceLabel = new Label(){ 
                                                    TextColor = Color.FromHex("#ff1a09"),
                                                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                                                    FontSize = 16,
                                                    VerticalOptions = LayoutOptions.End,
                                                    FontAttributes = FontAttributes.Bold,
                                                    VerticalTextAlignment = TextAlignment.End,
                                                    Margin = new Thickness(0,0,0,0),
                                                }),
                                                (unitLab2 = SetUnitStrLabelFunc("万起", 12, LayoutOptions.End, new Thickness(0,0,0,2))),
                                            },
                                        }),
                                        (this.Report = new Grid(){
                                            HeightRequest = 27,
                                            RowSpacing = 0,
                                            VerticalOptions = LayoutOptions.EndAndExpand,
                                            HorizontalOptions = LayoutOptions.EndAndExpand,
                                            Children = {
                                                {
                                                    new Image(){
                                                        // Background of the button, 54 wide; the label added
                                                        // after it in the same cell is drawn on top of it
                                                        // because later grid children render above earlier
                                                        // ones.
                                                        WidthRequest = 54,
                                                        Aspect = Aspect.AspectFill,
                                                        VerticalOptions = LayoutOptions.Center,
                                                        HorizontalOptions=LayoutOptions.Fill,
                                                        Source = "buttonBg.png",
                                                    }, 0, 0
                                                },
                                                {
                                                    new Label(){
                                                        VerticalOptions = LayoutOptions.Fill,
                                                        HorizontalOptions = LayoutOptions.Fill,
                                                        VerticalTextAlignment = TextAlignment.Center,
                                                        HorizontalTextAlignment = TextAlignment.Center,
                                                        FontSize = 12,
                                                        Text = "报备",
                                                        TextColor = Color.White,
                                                    }, 0, 0
                                                },
                                            },
                                            GestureRecognizers = {
                                                (ReportGesture = new TapGestureRecognizer()),
                                            },
                                        }),
                                    },
                                }, 0, 2
                            },

                        },
                    },


                }
            };
            // Created outside the initializer; it must exist before SetBindings binds its command
            // and before it is added to containLay below.
            NewHouseGesture = new TapGestureRecognizer();
            // Separator under the row, inset 15 on the left with 15 above and below; the right
            // margin of 0 lets it run to the outer stack's right edge.
            BoxView bottomLine=FenviVex.Common.UIFactory.CreateHorLine();
            bottomLine.Margin=new Thickness(15,15, 0,15);

            // Spacing 0 means the gap between the row and the separator comes only from the
            // separator's margin.
            var containLay= new StackLayout(){
                Spacing = 0,
                Children = {
                    headCell,
                    bottomLine                
                }
            };
            // Must run after the layout tree is built: SetBindings dereferences HouseImage, the
            // labels, unitLab1, unitLab2 and both gestures, and calling it earlier would throw a
            // NullReferenceException.
            SetBindings();
            
            // The backing field holds the same recognizer as NewHouseGesture; adding it to
            // containLay makes taps on the outer stack fire HouseDetailCommand.
            containLay.GestureRecognizers.Add(newHouseGesture);
            // Assigning View last hands the finished tree to the ViewCell; the bindings set above
            // resolve whenever a BindingContext is applied.
            View = containLay;
        }

        /// <summary>
        /// Typed expression bindings resolve against the cell's BindingContext, which these
        /// bindings expect to be an AbroadHouseData.
        /// </summary>
        void SetBindings()
        {
            HouseImage.SetBinding<AbroadHouseData>(CachedImage.SourceProperty, m => m.HouseImage);
            HouseNameLabel.SetBinding<AbroadHouseData>(Label.TextProperty, m => m.HouseName);
            HouseDetailLabel.SetBinding<AbroadHouseData>(Label.TextProperty, m => m.HouseDetail);
            // unitLab1 and unitLab2 share IsShowUnits, so ¥ and 万起 appear or disappear together
            // while the price text itself stays visible.
            unitLab1.SetBinding<AbroadHouseData>(VisualElement.IsVisibleProperty, m => m.IsShowUnits);

            HousePriceLabel.SetBinding<AbroadHouseData>(Label.TextProperty, m => m.HousePrice);
            HousePriceLabel.SetBinding<AbroadHouseData>(Label.FontSizeProperty, m => m.FontSize);
            unitLab2.SetBinding<AbroadHouseData>(VisualElement.IsVisibleProperty, m => m.IsShowUnits);

            ReportGesture.SetBinding<AbroadHouseData>(TapGestureRecognizer.CommandProperty, m => m.ReportCommand);
            // Binding(".") passes the whole bound item rather than one of its members, so
            // ReportCommand receives this row's AbroadHouseData.
            ReportGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding ("."));

            NewHouseGesture.SetBinding<AbroadHouseData>(TapGestureRecognizer.CommandProperty, m => m.HouseDetailCommand);
            // Same pattern for the cell-wide tap: HouseDetailCommand receives the row's bound
            // item.
            NewHouseGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
        }

        /// <summary>
        /// Builds one bottom-aligned unit label in the same red #ff1a09 as the price. For example,
        /// the ¥ call passes size 14, Start and a bottom margin of 1, while 万起 passes 12, End and
        /// 2. It returns a new label on each call without adding it anywhere; the caller places it.
        /// </summary>
        Label SetUnitStrLabelFunc(string labText, double fontSize, LayoutOptions horOptions, Thickness margin)
        {
            Label lab = new Label(){
                Text = labText,
                TextColor = Color.FromHex("#ff1a09"),
                HorizontalOptions = horOptions,
                FontSize = fontSize,
                VerticalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.End,
                Margin = margin,
            };
            return lab;
        }

        /// <summary>
        /// Set from SetUnitStrLabelFunc's results inside the layout initializer; SetBindings reads
        /// both fields to bind their visibility, so they must be set before it runs.
        /// </summary>
        Label unitLab1, unitLab2;

        StackLayout HoseStackLay;
    }
}
