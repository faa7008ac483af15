/*
 * Builds a list cell for a ranked list: a rank label, a circular avatar, a name, and a second row
 * with a shop label, a highlighted count and a trailing unit label. The constructor creates every
 * label and the image first, binds each to the property of the same name on the row's binding
 * context, then calls SetLayouts to nest them in stack layouts. The outermost layout, which ends
 * with a thin separator line, becomes the cell's View. Each control and layout is also exposed
 * through a property that raises a change notification when a different instance is assigned.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace FenviVex.Pages.DataRank
{
    /// <summary>
    /// ViewCell for list rows; its child views inherit the cell's BindingContext, so every binding
    /// path below is looked up on the item shown in the row, not on this cell.
    /// </summary>
    public class WholeListCell : ViewCell
    {

        CachedImage redPoint;
        public CachedImage RedPoint
        {
            get { return redPoint; }
            set
            {
                // Uses object equality, so assigning the same instance again returns early and
                // raises no notification. Every property below follows this same pattern.
                if (Equals(redPoint, value))
                {
                    return;
                }
                redPoint = value;
                // The notification comes from the cell itself as a bindable object, under the
                // property's own name.
                OnPropertyChanged("RedPoint");
            }
        }

        Label levelNumber;
        public Label LevelNumber
        {
            get { return levelNumber; }
            set
            {
                if (Equals(levelNumber, value))
                {
                    return;
                }
                levelNumber = value;
                OnPropertyChanged("LevelNumber");
            }
        }

        CachedImage cached;
        public CachedImage Cached
        {
            get { return cached; }
            set
            {
                if (Equals(cached, value))
                {
                    return;
                }
                cached = value;
                OnPropertyChanged("Cached");
            }
        }

        StackLayout cachedLayout;
        public StackLayout CachedLayout
        {
            get { return cachedLayout; }
            set
            {
                if (Equals(cachedLayout, value))
                {
                    return;
                }
                cachedLayout = value;
                OnPropertyChanged("CachedLayout");
            }
        }

        StackLayout personalDataLayout;
        public StackLayout PersonalDataLayout
        {
            get { return personalDataLayout; }
            set
            {
                if (Equals(personalDataLayout, value))
                {
                    return;
                }
                personalDataLayout = value;
                OnPropertyChanged("PersonalDataLayout");
            }
        }

        Label name;
        public Label Name
        {
            get { return name; }
            set
            {
                if (Equals(name, value))
                {
                    return;
                }
                name = value;
                OnPropertyChanged("Name");
            }
        }

        StackLayout nameLayout;
        public StackLayout NameLayout
        {
            get { return nameLayout; }
            set
            {
                if (Equals(nameLayout, value))
                {
                    return;
                }
                nameLayout = value;
                OnPropertyChanged("NameLayout");
            }
        }

        Label shop;
        public Label Shop
        {
            get { return shop; }
            set
            {
                if (Equals(shop, value))
                {
                    return;
                }
                shop = value;
                OnPropertyChanged("Shop");
            }
        }

        Label dataNumber;
        public Label DataNumber
        {
            get { return dataNumber; }
            set
            {
                if (Equals(dataNumber, value))
                {
                    return;
                }
                dataNumber = value;
                OnPropertyChanged("DataNumber");
            }
        }

        Label ci;
        public Label Ci
        {
            get { return ci; }
            set
            {
                if (Equals(ci, value))
                {
                    return;
                }
                ci = value;
                OnPropertyChanged("Ci");
            }
        }

        StackLayout numberLayout;
        public StackLayout NumberLayout
        {
            get { return numberLayout; }
            set
            {
                if (Equals(numberLayout, value))
                {
                    return;
                }
                numberLayout = value;
                OnPropertyChanged("NumberLayout");
            }
        }

        StackLayout numberAllLayout;
        public StackLayout NumberAllLayout
        {
            get { return numberAllLayout; }
            set
            {
                if (Equals(numberAllLayout, value))
                {
                    return;
                }
                numberAllLayout = value;
                OnPropertyChanged("NumberAllLayout");
            }
        }

        StackLayout nameNumberLayout;
        public StackLayout NameNumberLayout
        {
            get { return nameNumberLayout; }
            set
            {
                if (Equals(nameNumberLayout, value))
                {
                    return;
                }
                nameNumberLayout = value;
                OnPropertyChanged("NameNumberLayout");
            }
        }

        StackLayout whole;
        public StackLayout Whole
        {
            get { return whole; }
            set
            {
                if (Equals(whole, value))
                {
                    return;
                }
                whole = value;
                OnPropertyChanged("Whole");
            }
        }

        StackLayout wholeLayout;
        public StackLayout WholeLayout
        {
            get { return wholeLayout; }
            set
            {
                if (Equals(wholeLayout, value))
                {
                    return;
                }
                wholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
        }

        public WholeListCell()
        {
            // The rank column is fixed at 30 units wide with centered text, so ranks of different
            // digit counts line up under one another.
            LevelNumber = new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 13,
                WidthRequest = 30,
                TextColor = Color.FromHex("#333333"),
                Text = "1",
            };
            // The binding path names a property on the row item; the literal Text set above is
            // what appears until that binding supplies a value.
            LevelNumber.SetBinding(Label.TextProperty, new Binding("LevelNumber"));

            // Decoding at 36×36 matches the requested display size, so large source images are not
            // held in memory at full resolution.
            Cached = new CachedImage
            {
                Margin = new Thickness(0, 0, 0, 0),
                DownsampleHeight = 36,
                DownsampleWidth = 36,
                WidthRequest = 36,
                HeightRequest = 36,
                VerticalOptions = LayoutOptions.Fill,
                Source = "Logo.png",
               
            };
            // The circle crop is applied when the image loads, so any source bound later is also
            // shown as a circle.
            Cached.Transformations.Add(new FFImageLoading.Transformations.CircleTransformation());
            // The bound value replaces the Logo.png source set in the initializer whenever the row
            // item provides an image.
            Cached.SetBinding(CachedImage.SourceProperty, new Binding("Cached"));

            Name = new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = "李文",
            };
            Name.SetBinding(Label.TextProperty, new Binding("Name"));

            Shop = new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
                Text = "SOHO现代城",
            };
            Shop.SetBinding(Label.TextProperty, new Binding("Shop"));

            // FillAndExpand lets this label take the free width in its horizontal row, and end
            // alignment then pushes the number to the right, next to the unit label.
            DataNumber = new Label
            {
                Margin = new Thickness(0, 0, 2, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Start,
                HeightRequest = 20,
                FontSize = 15,
                TextColor = Color.FromHex("#ff1a09"),
                Text = "3434",
            };
            DataNumber.SetBinding(Label.TextProperty, new Binding("DataNumber"));

            // End alignment pins the unit label to the far right of the second row, after the
            // expanding count.
            Ci = new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 20,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                Text = "次",
            };
            Ci.SetBinding(Label.TextProperty, new Binding("Ci"));

            // Must come after all the controls are created, because SetLayouts adds them as
            // children; before that the properties it reads would still be unset.
            SetLayouts();
            // SetLayouts has to run first, because it is what assigns WholeLayout.
            View = WholeLayout;
            

        }

        /// <summary>
        /// Builds this tree: WholeLayout (vertical) holds Whole (horizontal: rank, then avatar
        /// column and text column) and a separator. The text column stacks the name above a
        /// horizontal row of shop, count and unit. Each call creates new layout instances and
        /// assigns them to the properties, but View keeps whatever WholeLayout it was given in the
        /// constructor.
        /// </summary>
        public void SetLayouts()
        {
            // Vertical, with spacing 0, so the separator sits directly under the row content with
            // no gap.
            WholeLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
            };

            // The 10-unit top and bottom padding sets the row's minimum height: 36 for the image
            // plus 20 gives 56.
            CachedLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 0,
                Padding = new Thickness(0, 10, 0, 10),
                Orientation = StackOrientation.Horizontal,
            };
            CachedLayout.Children.Add(Cached);

            NameLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 10, 0, 10),
            };
            NameLayout.Children.Add(Name);

            NumberLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 0, 12),
                Orientation = StackOrientation.Horizontal,
            };
            
            // Child order sets the left-to-right order: shop, then the expanding count, then the
            // unit.
            NumberLayout.Children.Add(Shop);
            NumberLayout.Children.Add(DataNumber);
            NumberLayout.Children.Add(Ci);

            // Vertical container that places the name line above the shop/count line.
            NumberAllLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };
            NumberAllLayout.Children.Add(NameLayout);
            NumberAllLayout.Children.Add(NumberLayout);

            NameNumberLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
            };
            // The avatar column goes before the text column; only the text column expands, so it
            // takes the remaining width.
            NameNumberLayout.Children.Add(CachedLayout);
            NameNumberLayout.Children.Add(NumberAllLayout);

            Whole = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
            };
            // The rank comes first, so it sits at the left of the row, outside the avatar and
            // text.
            Whole.Children.Add(LevelNumber);
            Whole.Children.Add(NameNumberLayout);

            WholeLayout.Children.Add(Whole);

            // Added last, so the separator sits under the row content in the vertical WholeLayout.
            WholeLayout.Children.Add(CreateLine());

        }

        /// <summary>
        /// Returns a new BoxView on each call, since one view instance can be placed in only one
        /// parent layout.
        /// </summary>
        public static BoxView CreateLine()
        {
            return new BoxView
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
        }



    }


}
