/*
 * Builds the confirmation page shown after a house application is submitted, made of a title bar,
 * a completion image, a message and two buttons. The constructor sets the title, builds the title
 * layout, creates MainView and stacks it under baseLayout, then fills MainView through InitViews.
 * That order matters because InitViews adds its views straight to MainView, which must already
 * exist. Both buttons are tappable StackLayouts whose commands bind by name to the page model. The
 * overridden back action calls the model's backToIndexFunc directly.
 */
using System;
using FenviVex.Common;
using FenviVex.PageModels.HouseApply;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseApply
{
    public class HouseApplySuccessPage : BaseContentPage
    {
        StackLayout _mainView;

        /// <summary>
        /// The setter skips equal values, so OnPropertyChanged fires only on a real change.
        /// </summary>
        public StackLayout MainView
        {
            get { return _mainView; }
            set
            {
                if (Equals(_mainView, value))
                {
                    return;
                }

                _mainView = value;

                OnPropertyChanged(nameof(MainView));
            }
        }

        /// <summary>
        /// The cast uses as, so this is null until the BindingContext is a
        /// HouseApplySuccessPageModel.
        /// </summary>
        public HouseApplySuccessPageModel CurrentViewModel
        {
            get { return this.BindingContext as HouseApplySuccessPageModel; }
        }

        public HouseApplySuccessPage()
        {
            TitleName = "房源转流通申请";

            // baseLayout, placed in Content below, is inherited from the base page rather than
            // declared here.
            InitTitleLayout();

            MainView = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // Spacing 0 keeps MainView flush under the title bar, and FillAndExpand lets it take
            // the rest of the page.
            this.Content = new StackLayout { Spacing = 0, Children = { this.baseLayout, this.MainView} };

            InitViews();
        }

        public void InitViews()
        {
            var image = new Image()
            {
                Source = "complete.png",
                WidthRequest = 50,
                HeightRequest = 34,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 132, 0, 25)
            };

            var label = new Label()
            {
                Text = "申请成功，等待领导处理!",
                TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                HorizontalTextAlignment = TextAlignment.Center
            };

            // Four columns: a 10-wide gutter at each edge and two equal star columns, one per
            // button. For example, on a 375-wide page the margins leave 345 and the gutters leave
            // 325, so each button column is 162.5 wide and a 130-wide button has 32.5 to spare.
            var grid = new Grid()
            {
                Margin = new Thickness(15, 20, 15, 20),
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = 10},
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition { Width = 10}
                },
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition {Height = 35}, 
                }
            };

            var continueTap = new TapGestureRecognizer();
            // This is a string path resolved against the page's BindingContext once it is set, so
            // continueToApply must be a command property on that model.
            continueTap.SetBinding(TapGestureRecognizer.CommandProperty, "continueToApply");

            var continueToApply = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 130,
                HeightRequest = 35,
                Children = 
                {
                    new Label
                    {
                        Text = "继续申请",
                        TextColor = Color.White,
                         VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                    }
                },
                GestureRecognizers =
                {
                    continueTap
                }
            };

            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "backToIndex");

            var backToIndex = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 130,
                HeightRequest = 35,
                Children = 
                {
                    new Label
                    {
                        Text = "返回工作台",
                        TextColor = Color.White,
                         VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                    }
                },
                GestureRecognizers =
                {
                    backTap
                }
            };

            grid.Children.Add(continueToApply, 1, 0);
            grid.Children.Add(backToIndex, 2, 0);

            this.MainView.Children.Add(image);
            this.MainView.Children.Add(label);
            this.MainView.Children.Add(grid);
        }

        public override void OnBackClick(object obj, EventArgs args)
        {
            // Back calls the model's method directly rather than through a bound command, so it
            // relies on CurrentViewModel being non-null.
            CurrentViewModel.backToIndexFunc();
        }
    }
}
