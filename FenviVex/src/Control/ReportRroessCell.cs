/*
 * Builds a list row for one processing step: a dot and a vertical connector in the left column,
 * the step type and its time on the first content row, a fixed caption with the handler name below
 * it, and a divider line at the bottom. The constructor creates the controls, binds three label
 * texts to a ReportRroessCellModel binding context, places everything in a grid and makes that
 * grid the cell's view. Each of these steps relies on the one before it.
 */
using FFImageLoading.Forms;
using FenviVex.Common;
using FenviVex.Models;
using System;
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class ReportRroessCell : ViewCell
    {
        /// <summary>
        /// Backing fields for the row's controls, filled once during construction through the
        /// properties below.
        /// </summary>
        Grid _rootGrid;
        Label _prossTypeLab;
        Label _prossTimeLab;
        Label _doNameLab;
        Image _roundImgV;

        #region property
        Grid RootGrid
        {
            get { return _rootGrid; }
            set
            {
                // Assigning the same instance again returns early, so PropertyChanged is raised
                // only on a real change; every property in this region uses the same guard.
                if (object.Equals(_rootGrid, value))
                    return;
                _rootGrid = value;
                OnPropertyChanged(nameof(RootGrid));
            }
        }
        public Label ProssTypeLab
        {
            get { return _prossTypeLab; }
            set
            {
                if (object.Equals(_prossTypeLab, value))
                    return;
                _prossTypeLab = value;
                OnPropertyChanged(nameof(ProssTypeLab));
            }
        }
        public Label ProssTimeLab
        {
            get { return _prossTimeLab; }
            set
            {
                if (object.Equals(_prossTimeLab, value))
                    return;
                _prossTimeLab = value;
                OnPropertyChanged(nameof(ProssTimeLab));
            }
        }
        public Label DoNameLab
        {
            get { return _doNameLab; }
            set
            {
                if (object.Equals(_doNameLab, value))
                    return;
                _doNameLab = value;
                OnPropertyChanged(nameof(DoNameLab));
            }
        }
        Image RoundImgV
        {
            get { return _roundImgV; }
            set
            {
                if (object.Equals(_roundImgV, value))
                    return;
                _roundImgV = value;
                OnPropertyChanged(nameof(RoundImgV));
            }
        }
        #endregion
        public ReportRroessCell()
        {
            // The order matters: the binding and layout steps dereference the controls, so running
            // either before InitCtrls would throw NullReferenceException, and View must be set
            // after SetLayouts or the cell would get a null view.
            InitCtrls();
            SetBingingForCtrls();
            SetLayouts();
            View = RootGrid;
        }

        void InitCtrls()
        {
            ProssTypeLab = new Label()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            // EndAndExpand together with the 12-unit right margin pushes the time to the right
            // edge of the Star column, leaving 12 units of space there.
            ProssTimeLab =
                new Label()
                {
                    FontSize = 11,
                    TextColor = Color.FromHex("#afafaf"),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    HorizontalTextAlignment = TextAlignment.End,
                    Margin = new Thickness(0, 0, 12, 0)
                };
            DoNameLab = new Label() { FontSize = 14, TextColor = Color.FromHex("#333333"), Margin = new Thickness(0, 6, 0, 6) };
            RoundImgV =
                new Image()
                {
                    WidthRequest = 12,
                    HeightRequest = 12,
                    Source = "yellowpoint.png",
                    Aspect = Aspect.AspectFill,
                    VerticalOptions = LayoutOptions.Center
                };
        }
        void SetLayouts()
        {
            // The three Auto columns size to their content (dot, caption, name) and the Star
            // column takes whatever width is left, which is where the time label sits.
            RootGrid =
                new Grid()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    ColumnSpacing = 12,
                    ColumnDefinitions = new ColumnDefinitionCollection()
                    {
                        new ColumnDefinition(){Width=(GridLength.Auto) },
                        new ColumnDefinition(){Width=(GridLength.Auto) },
                        new ColumnDefinition(){Width=(GridLength.Auto) },
                        new ColumnDefinition(){Width=(new GridLength(1, GridUnitType.Star)) },
                    }
                };
            // Four Auto rows: row 0 stays empty, row 1 holds the dot, type and time, row 2 the
            // caption and name, and row 3 the bottom divider.
            for (int i = 0; i < 4; i++)
            {
                RootGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            }
            RootGrid.Children.Add(RoundImgV, 0, 1);
            // A 1-unit-wide wrapper holding the vertical connector line so that it sits in column
            // 0 with the dot.
            StackLayout _tempStackL =
                new StackLayout()
                {
                    Children =
                    {
                        UIFactory.CreateVertLine()
                    },
                    Padding = new Thickness(0, 0, 0, 0),
                    WidthRequest = 1,
                    VerticalOptions = LayoutOptions.End
                };

            Grid.SetColumn(_tempStackL, 0);
            Grid.SetRow(_tempStackL, 1);
            // The connector starts in row 1 beside the dot and spans downward, and VerticalOptions
            // End aligns it to the bottom of that area.
            Grid.SetRowSpan(_tempStackL, 10);

            RootGrid.Children.Add(_tempStackL);

            Grid.SetColumn(ProssTypeLab, 1);
            Grid.SetRow(ProssTypeLab, 1);
            // Spanning columns 1 and 2 lets the step type use the combined width of the caption
            // and name columns.
            Grid.SetColumnSpan(ProssTypeLab, 2);
            RootGrid.Children.Add(ProssTypeLab);
            RootGrid.Children.Add(ProssTimeLab, 3, 1);

            // Fixed caption text; only DoNameLab next to it is bound to the model.
            Label _tempLab = new Label() { Text = "操作人：", FontSize = 14, TextColor = Color.FromHex("#333333"), Margin = new Thickness(0, 6, 0, 6) };

            RootGrid.Children.Add(_tempLab, 1, 2);
            RootGrid.Children.Add(DoNameLab, 2, 2);

            Xamarin.Forms.BoxView _bottomLine = UIFactory.CreateHorLine();
            Grid.SetColumn(_bottomLine, 1);
            Grid.SetRow(_bottomLine, 3);
            // Spanning columns 1 to 3 makes the divider start right of the dot column and run to
            // the right edge.
            Grid.SetColumnSpan(_bottomLine, 3);
            RootGrid.Children.Add(_bottomLine);
        }
        public void SetBingingForCtrls()
        {
            // Each binding resolves against the cell's BindingContext, which these paths expect to
            // be a ReportRroessCellModel; the generic overload takes the property path from the
            // lambda.
            ProssTypeLab.SetBinding<ReportRroessCellModel>(Label.TextProperty, m => m.ProssTypeLabStr);
            ProssTimeLab.SetBinding<ReportRroessCellModel>(Label.TextProperty, m => m.ProssTimeLabStr);
            DoNameLab.SetBinding<ReportRroessCellModel>(Label.TextProperty, m => m.DoNameLabStr);
        }
    }
}
