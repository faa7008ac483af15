/*
 * Builds a list row for a follow-up history, drawn as a timeline: a left column with a small
 * circle over a thin vertical rule, and a right column of stacked rows for date and time, the
 * representative's name and team, a listing caption, the follow-up text and a bottom separator.
 * The constructor first creates the labels and binds their text to the row's binding context, then
 * SetLayouts nests those same labels into new StackLayouts, and finally the outermost layout
 * becomes the cell's View. Each label and layout is also exposed through a property that raises
 * PropertyChanged on the cell when replaced.
 */
using FreshMvvm;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource
{
    /// <summary>
    /// Each piece of the row is built in code rather than markup, so every view below exists only
    /// after the constructor has run.
    /// </summary>
    public class FollowUpDetailsCell : ViewCell
    {
        /// <summary>
        /// Backing fields for the properties below; each stays null until the constructor or
        /// SetLayouts assigns it.
        /// </summary>
        private Label timeYMD;
        private Label timeHM;
        private StackLayout timeLayout;
        private Label behalf;
        private Label name;
        private Label team;
        private Label circulation;
        private StackLayout circulationLayout;
        private Label followUpContentLable;
        private Label followUpContent;
        private StackLayout followUpContentLayout;
        private StackLayout nameLayout;
        private StackLayout sideProgressLookLayout;
        private StackLayout createLineLayout;
        private StackLayout wholeLayoutCell;
        private StackLayout wholeLayout;

        /// <summary>
        /// Every property here uses the same pattern: the setter returns early when the new value
        /// equals the stored one, otherwise stores it and calls OnPropertyChanged, whose
        /// caller-name argument supplies the property name. Replacing a label this way does not
        /// move it into the visual tree; only SetLayouts places views.
        /// </summary>
        public Label TimeYMD
        {
            set
            {
                if (Equals(timeYMD, value))
                    return;

                timeYMD = value;
                OnPropertyChanged();
            }

            get { return timeYMD; }
        }

        public Label TimeHM
        {
            set
            {
                if (Equals(timeHM, value))
                    return;

                timeHM = value;
                OnPropertyChanged();
            }

            get { return timeHM; }
        }

        public StackLayout TimeLayout
        {
            set
            {
                if (Equals(timeLayout, value))
                    return;

                timeLayout = value;
                OnPropertyChanged();
            }

            get { return timeLayout; }
        }

        public Label Behalf
        {
            set
            {
                if (Equals(behalf, value))
                    return;

                behalf = value;
                OnPropertyChanged();
            }

            get { return behalf; }
        }

        public Label Name
        {
            set
            {
                if (Equals(name, value))
                    return;

                name = value;
                OnPropertyChanged();
            }

            get { return name; }
        }

        public Label Team
        {
            set
            {
                if (Equals(team, value))
                    return;

                team = value;
                OnPropertyChanged();
            }

            get { return team; }
        }

        public Label Circulation
        {
            set
            {
                if (Equals(circulation, value))
                    return;

				// Stored only after the equality check, so setting the same instance twice raises
				// no change notification.
				circulation = value;
                OnPropertyChanged();
            }

            get { return circulation; }
        }

        public StackLayout CirculationLayout
        {
            set
            {
                if (Equals(circulationLayout, value))
                    return;

                circulationLayout = value;
                OnPropertyChanged();
            }

            get { return circulationLayout; }
        }

        public Label FollowUpContentLable
        {
            set
            {
                if (Equals(followUpContentLable, value))
                    return;

                followUpContentLable = value;
                OnPropertyChanged();
            }

            get { return followUpContentLable; }
        }

        public Label FollowUpContent
        {
            set
            {
                if (Equals(followUpContent, value))
                    return;

                followUpContent = value;
                OnPropertyChanged();
            }

            get { return followUpContent; }
        }

        public StackLayout FollowUpContentLayout
        {
            set
            {
                if (Equals(followUpContentLayout, value))
                    return;

                followUpContentLayout = value;
                OnPropertyChanged();
            }

            get { return followUpContentLayout; }
        }

        public StackLayout NameLayout
        {
            set
            {
                if (Equals(nameLayout, value))
                    return;

				nameLayout = value;
                OnPropertyChanged();
            }

            get { return nameLayout; }
        }

        public StackLayout SideProgressLookLayout
        {
            set
            {
                if (Equals(sideProgressLookLayout, value))
                    return;

                sideProgressLookLayout = value;
                OnPropertyChanged();
            }

            get { return sideProgressLookLayout; }
        }

        public StackLayout CreateLineLayout
        {
            set
            {
                if (Equals(createLineLayout, value))
                    return;

                createLineLayout = value;
                OnPropertyChanged();
            }

            get { return createLineLayout; }
        }

        public StackLayout WholeLayoutCell
        {
            set
            {
                if (Equals(wholeLayoutCell, value))
                    return;

                wholeLayoutCell = value;
                OnPropertyChanged();
            }

            get { return wholeLayoutCell; }
        }

        public StackLayout WholeLayout
        {
            set
            {
                if (Equals(wholeLayout, value))
                    return;

                wholeLayout = value;
                OnPropertyChanged();
            }

            get { return wholeLayout; }
        }

        /// <summary>
        /// Labels must exist before SetLayouts runs, because SetLayouts puts these exact instances
        /// into its Children collections; calling it first would add null children.
        /// </summary>
        public FollowUpDetailsCell()
        {
            TimeYMD = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start
            };
            // Binding paths are resolved against the cell's BindingContext, which a list view sets
            // to the item for this row.
            TimeYMD.SetBinding(Label.TextProperty, "TimeYMD");

            // Both time labels use FillAndExpand, so they split the row's width; with TimeYMD
            // aligned to the start and TimeHM to the end, date and time sit at opposite edges.
            TimeHM = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.End
            };
            TimeHM.SetBinding(Label.TextProperty, "TimeHM");

            // No binding here: this label shows a fixed caption in front of the bound Name.
            Behalf = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "跟进代表：",
                TextColor = Color.FromHex("#333333")
            };

            Name = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            Name.SetBinding(Label.TextProperty, "Name");

            // Team also expands, so it takes whatever width remains after the caption and name.
            Team = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            Team.SetBinding(Label.TextProperty, "Team");

            // The Text set here is a starting value; the binding below targets the same
            // TextProperty, so a resolved value from the item replaces it.
            Circulation = new Label
			{
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
				Text = "流通房源",
                TextColor = Color.FromHex("#ffa509")
            };
            // The path is matched by exact name, so this lowercase spelling has to match the
            // property on the bound item.
            Circulation.SetBinding(Label.TextProperty, "circulationText");

            // Top alignment on both axes keeps this caption level with the first line of the
            // follow-up text when that text wraps.
            FollowUpContentLable = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "跟进内容：",
                TextColor = Color.FromHex("#afafaf")
            };

            // Read once per cell construction from the current main page, so a later change in
            // width does not resize existing cells.
            double thisscreenwidth = Application.Current.MainPage.Width; 
            // The content label's width is half the main page width, e.g. a page 360 wide gives a
            // request of 180, which makes longer follow-up text wrap inside that width.
            FollowUpContent = new Label
            {
                WidthRequest = thisscreenwidth/2,
                VerticalOptions = LayoutOptions.Start,
				HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf")
            };


            FollowUpContent.SetBinding(Label.TextProperty, "FollowUpContent");

            // SetLayouts builds WholeLayout, so it has to run before WholeLayout is assigned as
            // the cell's View.
            SetLayouts();
            base.View = WholeLayout;
        }

        /// <summary>
        /// Each call creates fresh layout objects and re-parents the existing labels into them;
        /// only the constructor assigns the result to View.
        /// </summary>
        public void SetLayouts()
        {
            // Outer horizontal row: timeline column first, then the content column added at the
            // end of this method.
            WholeLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
            };

            // Vertical by default; its children are added in display order: time, name, caption,
            // content, separator. With Spacing 0, the gap between rows comes from each row's
            // 12-unit bottom padding.
            WholeLayoutCell = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness {Left = 0, Top = 0, Right = 0, Bottom = 0}
            };
            // The 14-unit left padding is shared by every content row and by the separator's left
            // margin, so all of them line up on one edge.
            TimeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness {Left = 14, Top = 0, Right = 5, Bottom = 12},
                Orientation = StackOrientation.Horizontal,
                Children = {TimeYMD, TimeHM}
            };

            WholeLayoutCell.Children.Add(TimeLayout);

            NameLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness {Left = 14, Top = 0, Right = 0, Bottom = 12},
                Spacing = 5,
                Orientation = StackOrientation.Horizontal,
                Children = {Behalf, Name, Team}
            };
            
            WholeLayoutCell.Children.Add(NameLayout);

            CirculationLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness{Left = 14,Top = 0,Right = 0,Bottom = 12},
				Orientation = StackOrientation.Horizontal,
                Children = { Circulation }
            };
            WholeLayoutCell.Children.Add(CirculationLayout);

            FollowUpContentLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness {Left = 14, Top = 0, Right = 0, Bottom = 12},
                Orientation = StackOrientation.Horizontal,
                Children = {FollowUpContentLable, FollowUpContent}
            };
            WholeLayoutCell.Children.Add(FollowUpContentLayout);

            // Wraps the horizontal separator so its 15-unit bottom padding adds space before the
            // next cell.
            CreateLineLayout = new StackLayout
            {
                Padding = new Thickness {Left = 0, Top = 0, Right = 0, Bottom = 15},
                Spacing = 0,
                Children = {CreateLine()}
            };
            WholeLayoutCell.Children.Add(CreateLineLayout);

            // Added to WholeLayout before WholeLayoutCell, which is what puts the timeline column
            // on the left.
            SideProgressLookLayout = new StackLayout
            {
                Padding = new Thickness {Left = 0, Top = 0, Right = 0, Bottom = 0},
                Spacing = 0,
                Children = {SideProgressLook()}
            };
            WholeLayout.Children.Add(SideProgressLookLayout);
            WholeLayout.Children.Add(WholeLayoutCell);
        }

        /// <summary>
        /// Returns a new column each call, because a view can have only one parent and so cannot be
        /// shared across cells.
        /// </summary>
        public StackLayout SideProgressLook()
        {
            // The string is converted to a FileImageSource, which loads an image file bundled with
            // the app by that name.
            var circularLook = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 12,
                WidthRequest = 12,
                Source = (FileImageSource)"RIPcircle.png",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            // Fixed width of 51 centred over the circle; FillAndExpand lets the column stretch to
            // the full height of the row.
            var sideProgressLook = new StackLayout
            {
                WidthRequest = 51,
                Padding = new Thickness {Left = 0, Top = 0, Right = 0, Bottom = 0},
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children = { circularLook, CreateLineLook() }
            };

            return sideProgressLook;
        }

        /// <summary>
        /// Vertical rule under the circle: the column width of 51 minus the 25-unit margins on both
        /// sides leaves 1 unit of width, and FillAndExpand stretches it downward to the bottom of
        /// the cell, so consecutive cells appear joined.
        /// </summary>
        public static BoxView CreateLineLook()
        {
            var line = new BoxView
            {
                Margin = new Thickness { Left = 25, Top = 0, Right = 25, Bottom = 0 },
                HeightRequest = 1,
                BackgroundColor = Color.FromHex("#eeeeee"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            return line;
        }
        
        /// <summary>
        /// Horizontal separator 0.5 high, inset 14 on the left to match the content rows and
        /// filling the rest of the width. Like CreateLineLook, it returns a new BoxView on every
        /// call.
        /// </summary>
        public static BoxView CreateLine()
        {
            var line = new BoxView
            {
                Margin = new Thickness { Left = 14, Top = 0, Right = 0, Bottom = 0 },
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand 
            };

            return line;
        }
    }
}
