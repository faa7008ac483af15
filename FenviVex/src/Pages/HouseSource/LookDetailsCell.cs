/*
 * Builds one row of a timeline-style list in Xamarin.Forms, with a narrow left column holding a
 * small circle above a vertical line and a right column stacking a date/time row, a name/team row
 * and a thin separator. The constructor creates the labels, binds each one's text to a property of
 * the row's data item, and then calls SetLayouts, which nests those labels into stack layouts and
 * returns nothing. The constructor then shows the outermost layout as the cell's View. The static
 * helpers build the gray lines used in both columns.
 */
using FenviVex.Models;
using System;

using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource
{
    /// <summary>
    /// A ViewCell, so the list that hosts it supplies each row's data item as the BindingContext
    /// that the label bindings read from.
    /// </summary>
    public class LookDetailsCell: ViewCell
    {
        private Label timeYMD;
        private Label timeHM;
        private StackLayout timeLayout;
        private Label name;
        private Label team;
        private Image next;
        private StackLayout nameLayout;
        private StackLayout wholeLayoutCell;
        private StackLayout sideProgressLookLayout;
        private StackLayout createLineLayout;
        private StackLayout wholeLayout;

        public Label TimeYMD
        {
            get { return timeYMD; }
            set
            {
                // Every property setter follows this pattern: it stores the new control only when
                // it differs from the current one and then raises a change notification.
                // OnPropertyChanged takes the caller's member name, so the notification carries
                // the property's own name. For controls that don't override Equals, this is a
                // reference comparison, and assigning null over null does nothing.
                if (object.Equals(timeYMD, value))
                {
                    return;
                }
                timeYMD = value;
                OnPropertyChanged();
            }
        }
        public Label TimeHM
        {
            get { return timeHM; }
            set
            {
                if (object.Equals(timeHM, value))
                {
                    return;
                }
                timeHM = value;
                OnPropertyChanged();
            }
        }
        public StackLayout TimeLayout
        {
            get { return timeLayout; }
            set
            {
                if (object.Equals(timeLayout, value))
                {
                    return;
                }
                timeLayout = value;
                OnPropertyChanged();
            }
        }
        public Label Name
        {
            get { return name; }
            set
            {
                if (object.Equals(name, value))
                {
                    return;
                }
                name = value;
                OnPropertyChanged();
            }
        }
        public Label Team
        {
            get { return team; }
            set
            {
                if (object.Equals(team, value))
                {
                    return;
                }
                team = value;
                OnPropertyChanged();
            }
        }
        public Image Next
        {
            get { return next; }
            set
            {
                if (object.Equals(next, value))
                {
                    return;
                }
                next = value;
                OnPropertyChanged();
            }
        }
        public StackLayout NameLayout
        {
            get { return nameLayout; }
            set
            {
                if (object.Equals(nameLayout, value))
                {
                    return;
                }
                nameLayout = value;
                OnPropertyChanged();
            }
        }
        public StackLayout WholeLayoutCell
        {
            get { return wholeLayoutCell; }
            set
            {
                if (object.Equals(wholeLayoutCell, value))
                {
                    return;
                }
                wholeLayoutCell = value;
                OnPropertyChanged();
            }
        }
        public StackLayout SideProgressLookLayout
        {
            get { return sideProgressLookLayout; }
            set
            {
                if (object.Equals(sideProgressLookLayout, value))
                {
                    return;
                }
                sideProgressLookLayout = value;
                OnPropertyChanged();
            }
        }
        public StackLayout CreateLineLayout
        {
            get { return createLineLayout; }
            set
            {
                if (object.Equals(createLineLayout, value))
                {
                    return;
                }
                createLineLayout = value;
                OnPropertyChanged();
            }
        }
        public StackLayout WholeLayout
        {
            get { return wholeLayout; }
            set
            {
                if (object.Equals(wholeLayout, value))
                {
                    return;
                }
                wholeLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The labels must exist before SetLayouts runs, because SetLayouts puts them straight into
        /// its Children collections. If the order were reversed, those properties would still be
        /// null at that point.
        /// </summary>
        public LookDetailsCell()
        {
            TimeYMD = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 11,
                TextColor=Color.FromHex("#afafaf"),
                HorizontalTextAlignment=TextAlignment.Start,
            };
            // The path "TimeYMD" is looked up on the row's data item, which the label inherits as
            // its BindingContext. It does not refer to the cell's own property of the same name.
            // The same applies to the TimeHM, Name and Team bindings.
            TimeYMD.SetBinding(Label.TextProperty, new Binding("TimeYMD"));
            // This label and TimeYMD both fill and expand within one horizontal row, so they share
            // its width. Start alignment keeps the date on the left and End alignment pushes the
            // time to the right.
            TimeHM = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment=TextAlignment.End,
            };
            TimeHM.SetBinding(Label.TextProperty, new Binding("TimeHM"));
 
            // Name uses Start rather than FillAndExpand, so it takes only its text width and Team,
            // which expands, fills the rest of the row after the 5-unit spacing.
            Name = new Label {
                HorizontalOptions=LayoutOptions.Start,
                VerticalOptions=LayoutOptions.Center,
                HorizontalTextAlignment=TextAlignment.Start,
                FontSize=14,
                TextColor=Color.FromHex("#333333")
            };
            Name.SetBinding(Label.TextProperty, new Binding("Name"));
            Team = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment=TextAlignment.Start,//内容在组件中的水平位置
                FontSize=12,
                TextColor=Color.FromHex("#afafaf")
            };
            Team.SetBinding(Label.TextProperty, new Binding("Team"));

            Next = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest=22,
                WidthRequest=22,
                Source="nextPage.png",
                HorizontalOptions = LayoutOptions.End,
               VerticalOptions=LayoutOptions.Center
            };
            SetLayouts();
            // View is assigned only here, so a later SetLayouts call builds new layouts that the
            // cell does not show unless View is reassigned.
            View = WholeLayout;
        }

        /// <summary>
        /// 控件布局
        /// </summary>
        public void SetLayouts()
        {
            // This is the horizontal root, with the progress column on the left and the content
            // column on the right. Zero spacing makes the two columns touch.
            WholeLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
            };
            // This vertical content column expands to take all the width left after the 51-wide
            // progress column.
            WholeLayoutCell = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };
            // The 14-unit left padding matches NameLayout and the separator's margin, so the text
            // and line share one left edge. The 15-unit bottom padding sets the gap before the
            // next row.
            TimeLayout = new StackLayout
            {
                Padding = new Thickness(14, 0, 5, 15),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { TimeYMD, TimeHM }
            };
            WholeLayoutCell.Children.Add(TimeLayout);

            NameLayout = new StackLayout
            {
                Padding = new Thickness(14, 0, 0, 15),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing=5,
                BackgroundColor=Color.White,
                Children = { Name, Team }
            };
            WholeLayoutCell.Children.Add(NameLayout);
            // The 15-unit bottom padding on this wrapper adds space below the separator, which
            // ends the row.
            CreateLineLayout = new StackLayout
            {
                Padding= new Thickness(0, 0, 0, 15),
                Spacing=0,
                Children = {CreateLine()}
            };
            WholeLayoutCell.Children.Add(CreateLineLayout);

            SideProgressLookLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children = { SideProgressLook() },
            };

            // Children are laid out in the order they are added, so adding the progress column
            // first puts it on the left.
            WholeLayout.Children.Add(SideProgressLookLayout);
            WholeLayout.Children.Add(WholeLayoutCell);

   
        }

        /// <summary>
        /// Builds the left column, which is a fixed-width stack holding the circle image above a
        /// line. Because the column fills the cell's height vertically, the line below the circle
        /// stretches to the full height of the row.
        /// </summary>
        public StackLayout SideProgressLook()
        {
            var imgCircle = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 12,
                WidthRequest = 12,
                Source = "RIPcircle.png",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,

            };

            StackLayout dynamicTendImageLayout = new StackLayout
            {
                WidthRequest = 51,
                Padding = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children = { imgCircle, CreateLineLook() }
            };
            return dynamicTendImageLayout;
        }

        /// <summary>
        /// Creates the vertical line. Inside the 51-wide column, margins of 25 on each side leave
        /// 51 - 25 - 25 = 1 unit of width, so the BoxView draws as a 1-unit vertical stroke centred
        /// under the circle. FillAndExpand stretches it through the remaining height.
        /// </summary>
        public static BoxView CreateLineLook()
        {

            var Grayline = new BoxView
            {
                Margin = new Thickness(25, 0, 25, 0),
                HeightRequest = 1,
                BackgroundColor = Color.FromHex("#eeeeee"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            return Grayline;
        }

        /// <summary>
        /// Creates the horizontal separator: 0.5 units high, indented 14 on the left to line up
        /// with the text above it, and filling the rest of the content column's width.
        /// </summary>
        public static BoxView CreateLine()
        {

            BoxView Grayline = new BoxView
            {
                Margin= new Thickness(14, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            return Grayline;
        }

    }
}
