/*
 * Builds one row of a mortgage detail list as a Xamarin.Forms cell. Four labels show the period,
 * principal, interest and payment of the row item they are bound to. The constructor styles and
 * binds the labels first, then calls Layot, which places each label in its own column of a grey
 * grid between two white strips. The constructor then uses the finished stack, Layot's Whole, as
 * the cell's View. Every property raises PropertyChanged only when its value really changes.
 */
using FenviVex.Common;
using System;
using Xamarin.Forms;

namespace FenviVex.Pages.MortgageCalculation
{
    public class DetailsCell : ViewCell
    {


        /// <summary>
        /// Each setter returns early when handed the value it already holds, so PropertyChanged
        /// fires only on a real change; object.Equals also copes with null on either side. The
        /// constructor and Layot assign each of these nine properties once, so each raises one
        /// notification while the cell is built.
        /// </summary>
        public Label Year
        {
            get { return year; }
            set
            {
                if (object.Equals(year, value))
                {
                    return;
                }
                year = value;
                OnPropertyChanged("Year");
            }
        }

        public Label Principal
        {
            get { return principal; }
            set
            {
                if (object.Equals(principal, value))
                {
                    return;
                }
                principal = value;
                OnPropertyChanged("Principal");
            }
        }

        public Label Interest
        {
            get { return interest; }
            set
            {
                if (object.Equals(interest, value))
                {
                    return;
                }
                interest = value;
                OnPropertyChanged("Interest");
            }
        }

        public Label MonthlyPayments
        {
            get { return monthlyPayments; }
            set
            {
                if (object.Equals(monthlyPayments, value))
                {
                    return;
                }
                monthlyPayments = value;
                OnPropertyChanged("MonthlyPayments");
            }
        }

        public StackLayout YearLayout
        {
            get { return yearLayout; }
            set
            {
                if (object.Equals(yearLayout, value))
                {
                    return;
                }
                yearLayout = value;
                OnPropertyChanged("YearLayout");
            }
        }

        public StackLayout PrincipalLayout
        {
            get { return principalLayout; }
            set
            {
                if (object.Equals(principalLayout, value))
                {
                    return;
                }
                principalLayout = value;
                OnPropertyChanged("PrincipalLayout");
            }
        }


        public StackLayout InterestLayout
        {
            get { return interestLayout; }
            set
            {
                if (object.Equals(interestLayout, value))
                {
                    return;
                }
                interestLayout = value;
                OnPropertyChanged("InterestLayout");
            }
        }


        public StackLayout MonthlyPaymentsLayout
        {
            get { return monthlyPaymentsLayout; }
            set
            {
                if (object.Equals(monthlyPaymentsLayout, value))
                {
                    return;
                }
                monthlyPaymentsLayout = value;
                OnPropertyChanged("MonthlyPaymentsLayout");
            }
        }

        public StackLayout Whole
        {
            get { return whole; }
            set
            {
                if (object.Equals(whole, value))
                {
                    return;
                }
                whole = value;
                OnPropertyChanged("Whole");
            }
        }

        /// <summary>
        /// Layot puts these label fields straight into the column StackLayouts, so they must be set
        /// before it runs.
        /// </summary>
        Label year;
        Label principal;
        Label interest;
        Label monthlyPayments;

        StackLayout yearLayout;
        StackLayout principalLayout;
        StackLayout interestLayout;
        StackLayout monthlyPaymentsLayout;
        StackLayout whole;
        public DetailsCell()
        {
            // The two styles differ only in text color: the darker one goes to Year and the
            // lighter one to the three amount labels. The white background matters, because it
            // covers the grid's grey fill so that only the gaps between columns stay grey.
            var labelStyle = new Style(typeof(Label))
            {
                Setters = {
                    new Setter { Property =View.HorizontalOptionsProperty,Value=LayoutOptions.FillAndExpand },
                    new Setter { Property =View. VerticalOptionsProperty,Value=LayoutOptions.FillAndExpand },
                    new Setter { Property =Label.HorizontalTextAlignmentProperty,Value=TextAlignment.Center },
                    new Setter { Property =Label.VerticalTextAlignmentProperty,Value=TextAlignment.Center },
                    new Setter { Property =Label.FontSizeProperty,Value=12},
                    new Setter { Property =Label.TextColorProperty,Value=Color.FromHex("#333333")},
                    
                    new Setter { Property =VisualElement.BackgroundColorProperty,Value=Color.White},
                }
            };
            var labelStyle1 = new Style(typeof(Label))
            {
                Setters = {
                    new Setter { Property =View.HorizontalOptionsProperty,Value=LayoutOptions.FillAndExpand },
                    new Setter { Property =View. VerticalOptionsProperty,Value=LayoutOptions.FillAndExpand },
                    new Setter { Property =Label.HorizontalTextAlignmentProperty,Value=TextAlignment.Center },
                    new Setter { Property =Label.VerticalTextAlignmentProperty,Value=TextAlignment.Center },
                    new Setter { Property =Label.FontSizeProperty,Value=12},
                    new Setter { Property =Label.TextColorProperty,Value=Color.FromHex("#afafaf")},
                    
                    new Setter { Property =VisualElement.BackgroundColorProperty,Value=Color.White},
                }
            };
            Year = new Label()
            {
                Style = labelStyle,
            };
            Principal = new Label()
            {
                Style = labelStyle1,
            };
            Interest = new Label()
            {
                Style = labelStyle1,
            };
            MonthlyPayments = new Label()
            {
                Style = labelStyle1,
            };
            // These paths resolve against the cell's BindingContext, the list item for this row,
            // so "Period", "Principal", "Instrest" and "Payment" must match that item's property
            // names exactly; a name with no matching property leaves the label's text unset.
            Year.SetBinding(Label.TextProperty, "Period");
            Principal.SetBinding(Label.TextProperty, "Principal");
            Interest.SetBinding(Label.TextProperty, "Instrest");
            MonthlyPayments.SetBinding(Label.TextProperty, "Payment");
            // Layot must run after the labels exist and before View is set, because Whole stays
            // null until Layot assigns it.
            Layot();
            View = Whole;
        }

        /// <summary>
        /// Assembles the row from the label fields and stores the outer StackLayout in Whole;
        /// calling it again would build a fresh tree and replace all five layout properties.
        /// </summary>
        public void Layot()
        {
            // The grey background shows through the 0.5 column spacing as thin dividers between
            // the white labels.
            var radioGroup = new Grid
            {
                BackgroundColor = Color.FromHex("#d5d5d5"),
                ColumnSpacing = 0.5,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0,

            };
            // Four star columns of weight 1 each share the width equally: in a 320-wide row the
            // three 0.5 gaps take 1.5, leaving 79.625 per column.
            for (var i = 0; i < 4; i++)
            {
                var col = new ColumnDefinition
                {
                   
                    Width = new GridLength(1, GridUnitType.Star)
                };
                radioGroup.ColumnDefinitions.Add(col);
            }
            radioGroup.RowDefinitions.Add(new RowDefinition{Height=GridLength.Auto});

            YearLayout = new StackLayout() { Spacing = 0, Children = { year }, Padding = new Thickness(0, 0, 0, 0), };


            // Columns 0 to 3 hold year, principal, interest and monthly payment in that order;
            // each label sits alone in a zero-spacing StackLayout exposed through its own
            // property.
            radioGroup.Children.Add(YearLayout, 0, 1);

            PrincipalLayout = new StackLayout() { Spacing = 0, Children = { principal }, Padding = new Thickness(0, 0, 0, 0) ,};
            radioGroup.Children.Add(PrincipalLayout, 1, 1);
            InterestLayout = new StackLayout() { Spacing = 0, Children = { interest }, Padding = new Thickness(0, 0, 0, 0) , };
            radioGroup.Children.Add(InterestLayout, 2, 1);
            MonthlyPaymentsLayout = new StackLayout() { Spacing = 0, Children = { monthlyPayments }, Padding = new Thickness(0, 0, 0, 0), };
            radioGroup.Children.Add(MonthlyPaymentsLayout, 3, 1);


            // line2 goes above the grid and line1 below it, giving white 5-high margins so
            // adjacent rows do not touch the grey dividers.
            StackLayout line2 = new StackLayout()
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 5,
            };
            StackLayout line1 = new StackLayout()
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 5,
            };
            // The outer stack requests a height of 30, of which the two strips request 10.
            var stack = new StackLayout()
            {
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                HeightRequest= 30,
                Orientation = StackOrientation.Vertical,
                Children = 
                { 
                    line2,radioGroup,line1
                },
            };

            // The constructor reads Whole as the cell's View, so this assignment must happen
            // inside Layot before the constructor continues.
            Whole = stack;
        }




    }
}
