/*
 * Builds one row of a ranked list as a Xamarin.Forms ViewCell: a rank number, a round avatar, a
 * name, a second line of grey text and a red figure at the right edge, with a thin separator
 * below. The constructor first creates the leaf views and binds each to a same-named property of
 * the row's binding context. It then calls SetLayouts to nest them in stack layouts, and finally
 * shows the outer layout as the cell's View. Every view is kept in a property whose setter raises
 * PropertyChanged only when a different object is assigned.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;

namespace FenviVex.Pages.DataRank
{
    public class MovementListCell : ViewCell
    {
        /// <summary>
        /// Backing field for RedPoint; like every field below, it holds a view object rather than
        /// row data, and is set only through its property.
        /// </summary>
        CachedImage redPoint;
        public CachedImage RedPoint
        {
            set
            {
                // Assigning the same instance again returns early, so no PropertyChanged fires for
                // a no-op set; the same guard repeats in every setter of this class.
                if (object.Equals(redPoint, value))
                {
                    return;
                }
                redPoint = value;
                OnPropertyChanged("RedPoint");
            }
            get
            {
                return redPoint;
            }
        }

        Label levelNumber;
        public Label LevelNumber
        {
            set
            {
                if (object.Equals(levelNumber,value)) {
                    return;
                }
                levelNumber = value;
                OnPropertyChanged("LevelNumber");
            }
            get
            {
                return levelNumber;
            }
        }

        CachedImage cached;
        public CachedImage Cached
        {
            set
            {
                if (object.Equals(cached, value))
                {
                    return;
                }
                cached = value;
                OnPropertyChanged("Cached");
            }
            get
            {
                return cached;
            }
        }

        StackLayout cachedLayout;
        public StackLayout CachedLayout
        {
            set
            {
                if (object.Equals(cachedLayout, value))
                {
                    return;
                }
                cachedLayout = value;
                OnPropertyChanged("CachedLayout");
            }
            get
            {
                return cachedLayout;
            }
        }

        StackLayout personalDataLayout;
        public StackLayout PersonalDataLayout
        {
            set
            {
                if (object.Equals(personalDataLayout, value))
                {
                    return;
                }
                personalDataLayout = value;
                OnPropertyChanged("PersonalDataLayout");
            }
            get
            {
                return personalDataLayout;
            }
        }


        Label name;
        public Label Name
        {
            set
            {
                if (object.Equals(name, value)) {
                    return;
                }
                name = value;
                OnPropertyChanged("Name");
            }
            get
            {
                return name;
            }
        }

        StackLayout nameLayout;
        public StackLayout NameLayout
        {
            set
            {
                if (object.Equals(nameLayout, value)) {
                    return;
                }
                nameLayout = value;
                OnPropertyChanged("NameLayout");
            }
            get
            {
                return nameLayout;
            }
        }

        Label shop;
        public Label Shop
        {
            set
            {
                if (object.Equals(shop, value)) {
                    return;
                }
                shop = value;
                OnPropertyChanged("Shop");
            }
            get
            {
                return shop;
            }
        }

        Label dataNumber;
        public Label DataNumber
        {
            set
            {
                if (object.Equals(dataNumber, value))
                {
                    return;
                }
                dataNumber = value;
                OnPropertyChanged("DataNumber");
            }
            get
            {
                return dataNumber;
            }
        }

        StackLayout numberLayout;
        public StackLayout NumberLayout
        {
            set
            {
                if (object.Equals(numberLayout, value)) {
                    return;
                }
                numberLayout = value;
                OnPropertyChanged("NumberLayout");
            }
            get
            {
                return numberLayout;
            }
        }

        StackLayout numberAllLayout;
        public StackLayout NumberAllLayout
        {
            set
            {
                if (object.Equals(numberAllLayout, value)) {
                    return;
                }
                numberAllLayout = value;
                OnPropertyChanged("NumberAllLayout");
            }
            get
            {
                return numberAllLayout;
            }
        }

        StackLayout nameNumberLayout;
        public StackLayout NameNumberLayout
        {
            set
            {
                if (object.Equals(nameNumberLayout, value)) {
                    return;
                }
                nameNumberLayout = value;
                OnPropertyChanged("NameNumberLayout");
            }
            get
            {
                return nameNumberLayout;
            }
        }


        StackLayout whole;
        public StackLayout Whole
        {
            set
            {
                if (object.Equals(whole, value))
                {
                    return;
                }
                whole = value;
                OnPropertyChanged("Whole");
            }
            get
            {
                return whole;
            }
        }

        StackLayout wholeLayout;
        public StackLayout WholeLayout
        {
            set
            {
                if (object.Equals(wholeLayout, value))
                {
                    return;
                }
                wholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
            get
            {
                return wholeLayout;
            }
        }

        public MovementListCell()
        {
            // Fixed width 30 with centred text keeps the avatar column in the same place whether
            // the rank has one, two or three digits.
            LevelNumber = new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                WidthRequest=30,
                TextColor = Color.FromHex("#333333"),
                Text = "1"
            };
            // Binds Text to a property named LevelNumber on the binding context, not to this
            // cell's LevelNumber label; the literal Text above is what shows until the binding
            // supplies a value.
            LevelNumber.SetBinding(Label.TextProperty, new Binding(nameof(LevelNumber)));

            // Downsampling to 36 by 36 decodes the picture at the size it is drawn, so large
            // source images do not take full-size memory for a 36-point avatar.
            Cached = new CachedImage
            {
                Margin = new Thickness(0, 0, 0, 0),
                DownsampleHeight = 36,
                DownsampleWidth = 36,
                WidthRequest = 36,
                HeightRequest= 36,
                VerticalOptions = LayoutOptions.Fill,
                Source = "Logo.png"
            };
            // The circle transformation is applied to whatever image the binding loads later, so
            // every avatar in the list is cropped round, not only the initial Logo.png.
            Cached.Transformations.Add(new CircleTransformation());

            // Source comes from a context property named Cached; the Logo.png set above is what
            // shows until the binding supplies a value.
            Cached.SetBinding(CachedImage.SourceProperty, new Binding(nameof(Cached)));

            Name = new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = "王小明"
            };
            Name.SetBinding(Label.TextProperty, new Binding(nameof(Name)));

            Shop = new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
                Text = "SOHO现代城"
            };
            Shop.SetBinding(Label.TextProperty, new Binding(nameof(Shop)));

            // FillAndExpand takes all width left beside Shop in their shared horizontal row, and
            // End text alignment then pushes the figure to the right edge of the row.
            DataNumber = new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment= TextAlignment.Start,
                FontSize = 15,
                TextColor = Color.FromHex("#ff1a09"),
                Text = "3434"
            };
            DataNumber.SetBinding(Label.TextProperty, new Binding(nameof(DataNumber)));
            // Must run after all leaf views exist: the Children initializers in SetLayouts read
            // these properties, so calling it earlier would put null children into the layouts.
            SetLayouts();

            // Needs SetLayouts to have run first, because WholeLayout is null until then and the
            // cell would have no view.
            View = WholeLayout;
        }

        /// <summary>
        /// Nests the leaf views into the row tree: WholeLayout (vertical) holds Whole and a
        /// separator; Whole (horizontal) holds LevelNumber and NameNumberLayout; that holds
        /// CachedLayout (avatar) and NumberAllLayout, which stacks NameLayout over NumberLayout
        /// (Shop and DataNumber side by side). Each call builds new layout objects and assigns them
        /// to the properties, raising PropertyChanged for each one.
        /// </summary>
        public void SetLayouts() {

            // Vertical outer container; it receives its two children only at the end of this
            // method, after Whole is built.
            WholeLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
            };
            // Top and bottom padding of 10 around the 36-point avatar give the row roughly 56
            // points of height when the text column is not taller.
            CachedLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions= LayoutOptions.Center,
                Spacing = 0,
                Padding = new Thickness(0, 10,0, 10),
                Orientation= StackOrientation.Horizontal,
                Children = { Cached},
            };

            // Left padding 15 separates the name from the avatar; NumberLayout uses the same 15 so
            // the name and the line beneath it start at the same x.
            NameLayout= new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 10, 0, 10),
                Children = { Name },
            };

            // Top padding 0 here against 10 below the name places the second line close under the
            // name, while bottom padding 10 matches the row's lower margin.
            NumberLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 0, 10),
                Orientation=StackOrientation.Horizontal,
                Children = { Shop,DataNumber },
            };

            // Default vertical orientation stacks the name block above the shop-and-figure block.
            NumberAllLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children = { NameLayout, NumberLayout },
            };

            // Horizontal so the avatar sits to the left of the two-line text column.
            NameNumberLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Orientation= StackOrientation.Horizontal,
                Children = { CachedLayout, NumberAllLayout },
            };

            // Right padding 15 keeps the right-aligned DataNumber from touching the screen edge;
            // LevelNumber comes first so the rank is the leftmost column.
            Whole = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                Children = { LevelNumber,NameNumberLayout },
            };
            // The order of these two Add calls puts the content above the separator line.
            WholeLayout.Children.Add(Whole);
            WholeLayout.Children.Add(CreateLine());
        }

        /// <summary>
        /// Returns a new instance on every call, because a Forms view can have only one parent and
        /// each row needs its own line; being static, it needs no cell instance.
        /// </summary>
        public static BoxView CreateLine()
        {
            // Height 0.5 with the light grey background draws a hairline divider that stretches
            // across the full row width through FillAndExpand.
            var boxView = new BoxView
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            return boxView;
        }
    }
}
