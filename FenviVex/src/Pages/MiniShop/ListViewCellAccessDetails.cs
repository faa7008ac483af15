/*
 * Builds the visual row of a Xamarin.Forms ListView entry: a larger text line on top, then a
 * horizontal row with two time texts, a fixed caption and a count, closed by a thin separator
 * line. The constructor first creates the labels and binds their Text to item properties.
 * SetLayouts then nests those labels into stack layouts, and only afterwards is the outer layout
 * assigned to View. The bindings name no source, so they resolve against the BindingContext the
 * ListView gives the cell for each item. Each view is also exposed as a property that raises a
 * change notification when it is replaced.
 */
using System;
using Xamarin.Forms;

namespace FenviVex.Pages.MiniShop
{
    public class ListViewCellAccessDetails : ViewCell
    {
        /// <summary>
        /// Backing field for the Content label; the label displays the bound item text, while this
        /// property only holds the label object itself.
        /// </summary>
        Label _Content;
        public Label Content
        {
            get { return _Content; }
            set
            {
                // Assigning the same instance returns early, so no PropertyChanged is raised;
                // every setter below follows this same pattern.
                if (Object.Equals(_Content, value))
                    return;
                _Content = value;
                OnPropertyChanged("Content");
            }
        }

        /// <summary>
        /// Wraps Content so that 15 units of padding surround the main text on all sides.
        /// </summary>
        StackLayout _ContentLayout;
        public StackLayout ContentLayout
        {
            get { return _ContentLayout; }
            set
            {
                if (Object.Equals(_ContentLayout, value))
                    return;
                _ContentLayout = value;
                OnPropertyChanged("ContentLayout");
            }
        }

        Label _TimeYMD;
        public Label TimeYMD
        {
            get { return _TimeYMD; }
            set
            {
                if (Object.Equals(_TimeYMD, value))
                    return;
                _TimeYMD = value;
                OnPropertyChanged("TimeYMD");
            }
        }

        /// <summary>
        /// Single-child layout around TimeYMD, which keeps the date as its own entry in
        /// SecondLayout's horizontal row.
        /// </summary>
        StackLayout _TimeYMDLayout;
        public StackLayout TimeYMDLayout
        {
            get { return _TimeYMDLayout; }
            set
            {
                if (Object.Equals(_TimeYMDLayout, value))
                    return;
                _TimeYMDLayout = value;
                OnPropertyChanged("TimeYMDLayout");
            }
        }

        Label _TimeHM;
        public Label TimeHM
        {
            get { return _TimeHM; }
            set
            {
                if (Object.Equals(_TimeHM, value))
                    return;
                _TimeHM = value;
                OnPropertyChanged("TimeHM");
            }
        }

        Label _VisitorVolume;
        public Label VisitorVolume
        {
            get { return _VisitorVolume; }
            set
            {
                if (Object.Equals(_VisitorVolume, value))
                    return;
                _VisitorVolume = value;
                OnPropertyChanged("VisitorVolume");
            }
        }

        Label _VisitorVolumeNumber;
        public Label VisitorVolumeNumber
        {
            get { return _VisitorVolumeNumber; }
            set
            {
                if (Object.Equals(_VisitorVolumeNumber, value))
                    return;
                _VisitorVolumeNumber = value;
                OnPropertyChanged("VisitorVolumeNumber");
            }
        }

        /// <summary>
        /// Horizontal row holding the date, time, caption and count.
        /// </summary>
        StackLayout _SecondLayout;
        public StackLayout SecondLayout
        {
            get { return _SecondLayout; }
            set
            {
                if (Object.Equals(_SecondLayout, value))
                    return;
                _SecondLayout = value;
                OnPropertyChanged("SecondLayout");
            }
        }

        /// <summary>
        /// Vertical root with zero spacing, so the only gaps come from the padding of its children.
        /// </summary>
        StackLayout _WholeLayout;
        public StackLayout WholeLayout
        {
            get { return _WholeLayout; }
            set
            {
                if (Object.Equals(_WholeLayout, value))
                    return;
                _WholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
        }

        public ListViewCellAccessDetails()
        {
            Content = new Label()
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            // Path-only binding: Text follows the item's Content property once the cell's
            // BindingContext is set. The label property and the item property share the name
            // Content but are separate things.
            Content.SetBinding(Label.TextProperty, new Binding()
            {
                Path = "Content"
            });
            TimeYMD = new Label()
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            TimeYMD.SetBinding(Label.TextProperty, new Binding()
            {
                Path = "TimeYMD"
            });
            // FillAndExpand lets this label take a share of the row's spare width, and Start text
            // alignment keeps the time next to the date.
            TimeHM = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Start,//水平左中右
                VerticalTextAlignment = TextAlignment.Center,
            };
            TimeHM.SetBinding(Label.TextProperty, new Binding()
            {
                Path = "TimeHM"
            });
            // Fixed caption with no binding. It also expands, and End text alignment pushes its
            // text to the right so it sits beside the number.
            VisitorVolume = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 11,
                Text = "累计访问量:",
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.End,
            };
            // End placement with no expansion keeps the count at the row's right edge, sized to
            // its text.
            VisitorVolumeNumber = new Label()
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.End,
            };
            VisitorVolumeNumber.SetBinding(Label.TextProperty, new Binding()
            {
                Path = "VisitorVolumeNumber"
            });


            // This must run after the labels above exist, because SetLayouts places these label
            // instances into its layouts. WholeLayout is only created there, so View can be
            // assigned only afterwards.
            SetLayouts();
            View = WholeLayout;
        }

        /// <summary>
        /// Each run replaces all four layout properties with new instances and rebuilds the tree
        /// from the current labels.
        /// </summary>
        public void SetLayouts()
        {

            this.WholeLayout = new StackLayout()
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
            };
            this.ContentLayout = new StackLayout()
            {
                Padding = new Thickness(15, 15, 15, 15),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Children =
                {
                    Content,
                },
            };
            this.WholeLayout.Children.Add(ContentLayout);
            this.TimeYMDLayout = new StackLayout()
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                Children =
                {
                    TimeYMD,
                },
            };
            // Top padding is 0, so the vertical gap between the text and this row is the 15-unit
            // bottom padding of ContentLayout. Spacing 10 separates the four items horizontally.
            this.SecondLayout = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 15),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    TimeYMDLayout,
                    TimeHM,
                    VisitorVolume,
                    VisitorVolumeNumber,
                },
            };
            this.WholeLayout.Children.Add(SecondLayout);
            // The separator is added last so it sits at the bottom of the cell.
            this.WholeLayout.Children.Add(CreateLine());
        }

        /// <summary>
        /// Returns a new BoxView on every call, so each cell gets its own separator instead of
        /// sharing one; a height of 0.5 draws a hairline across the full width.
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
