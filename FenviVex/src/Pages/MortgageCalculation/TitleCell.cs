/*
 * Builds the heading cell for the mortgage detail list. It shows a bound title on the left and a
 * bound prompt on the right of a white four-column grid. The prompt's font size depends on the
 * platform and on the device size string from UIFactory.SetEquipment. The constructor creates both
 * labels before calling layot, which places them and assigns Whole for use as the cell's View.
 */
using System;
using Xamarin.Forms;

namespace FenviVex.Pages.MortgageCalculation
{
    public class TitleCell : ViewCell
    {

        /// <summary>
        /// Like every setter in this class, this skips the PropertyChanged notification when the
        /// new value equals the current one.
        /// </summary>
        public Label TitleYear
        {
            get { return titleYear; }
            set
            {
                if (object.Equals(titleYear, value))
                {
                    return;
                }
                titleYear = value;
                OnPropertyChanged("TitleYear");
            }
        }

        public Label Prompt
        {
            get { return prompt; }
            set
            {
                if (object.Equals(prompt, value))
                {
                    return;
                }
                prompt = value;
                OnPropertyChanged("Prompt");
            }
        }

        public StackLayout TitleYearLayout
        {
            get { return titleYearLayout; }
            set
            {
                if (object.Equals(titleYearLayout, value))
                {
                    return;
                }
                titleYearLayout = value;
                OnPropertyChanged("TitleYearLayout");
            }
        }

        public StackLayout PromptLayout
        {
            get { return promptLayout; }
            set
            {
                if (object.Equals(promptLayout, value))
                {
                    return;
                }
                promptLayout = value;
                OnPropertyChanged("PromptLayout");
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

        Label titleYear;
        Label prompt;

        StackLayout titleYearLayout;
        StackLayout promptLayout;
        StackLayout whole;

        public TitleCell()
        {
            // Prompt must exist before layot, which places it in the grid.
            Prompt = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#afafaf"),
            };
            Prompt.SetBinding(Label.TextProperty,"Prompt");
            // Worked cases: on iOS, "IPHONE_SIZE_4.0" gives 8 and any other non-empty string gives
            // 10. A null or empty string leaves the font size at its default. Every platform other
            // than iOS gets 10.
            if (Device.RuntimePlatform == Device.iOS)
            {
                // SetEquipment is called up to three times here, and each comparison uses that
                // call's own result.
                if (Common.UIFactory.SetEquipment() != null && Common.UIFactory.SetEquipment() != "")
                {
                    if (Common.UIFactory.SetEquipment() == "IPHONE_SIZE_4.0")
                    {
                        Prompt.FontSize = 8;
                    }
                    else
                    {
                        Prompt.FontSize = 10;

                    }
                }
            }
            else
            {
                Prompt.FontSize = 10;
            }
            TitleYear = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),  
            };
            // "Title" and "Prompt" are resolved against the cell's BindingContext.
            TitleYear.SetBinding(Label.TextProperty,"Title");
            // Whole stays null until layot runs, so layot must come before View is set.
            layot() ;
            View = Whole;
        }

        public void layot()
        {
            var radioGroup = new Grid
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0,

            };
            // Four equal star columns, like the detail rows; this grid keeps the default column
            // spacing instead of 0.5.
            for (var i = 0; i < 4; i++)
            {
                var col = new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                };
                radioGroup.ColumnDefinitions.Add(col);
            }
            radioGroup.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            TitleYearLayout = new StackLayout() { Spacing = 0, BackgroundColor = Color.White, Children = { TitleYear }, Padding = new Thickness(0, 0, 0, 0), HeightRequest = 30 ,};


            // The title goes in column 0 and the prompt in column 3; columns 1 and 2 stay empty,
            // so the prompt fills the rightmost quarter.
            radioGroup.Children.Add(TitleYearLayout, 0, 1);

            PromptLayout = new StackLayout() {BackgroundColor=Color.White, Spacing = 0, Children = { Prompt }, Padding = new Thickness(0, 0, 0, 0) ,HeightRequest=30};
            radioGroup.Children.Add(PromptLayout, 3, 1);
            // The outer stack is centered both ways, and its only child is the grid.
            var stack = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Vertical,
                Children = 
                {
                    radioGroup
                }
            };

            Whole = stack;
        }
    }
}
