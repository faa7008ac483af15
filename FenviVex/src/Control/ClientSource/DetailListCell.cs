/*
 * Builds a list cell drawn as one step of a vertical timeline: a yellow dot beside a time label, a
 * fixed caption beside the follow-up text below it, a thin separator, and a vertical line running
 * down under the dot. The two labels bind to TimeStr and ContentTextStr of a ShowFollowUpModel
 * taken from the cell's BindingContext.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;

namespace FenviVex.Control.ClientSource
{
    public class DetailListCell : ViewCell
    {
        public DetailListCell() : base()
        {
            Image yellowPointimage = new Image();
            yellowPointimage.WidthRequest = 12;
            yellowPointimage.HeightRequest = 12;
            yellowPointimage.Source = "yellowpoint.png";//设置图片的系列
            yellowPointimage.Aspect = Aspect.AspectFit;//设置图片的显示方式
            yellowPointimage.VerticalOptions = LayoutOptions.Center;
            yellowPointimage.HorizontalOptions = LayoutOptions.Center;

            // Rows alternate auto-height content with 12-unit gaps and a 1-unit separator row;
            // column 0 is a fixed 15-unit gutter, column 1 sizes to the 12-unit dot, and column 2
            // takes the remaining width.
            Grid mainGrid = new Grid
            {

                RowSpacing = 0,
                RowDefinitions = {
                    new RowDefinition{ Height = GridLength.Auto },
                    new RowDefinition{ Height = 12 },
                    new RowDefinition{ Height = GridLength.Auto },
                    new RowDefinition{ Height = 12 },
                    new RowDefinition{ Height = 1.0 },
                    new RowDefinition{ Height = 12 }
                 },

                ColumnDefinitions = {
                    new ColumnDefinition{ Width = 15 },
                    new ColumnDefinition{ Width = GridLength.Auto },
                    new ColumnDefinition{ Width = new GridLength(1,GridUnitType.Star) }
                }
            };

            showTimeLab = new Label { FontSize = 12, TextColor = Color.FromHex("#afafaf"), VerticalOptions = LayoutOptions.Center };
            mainGrid.Children.Add(yellowPointimage, 1, 0);
            mainGrid.Children.Add(showTimeLab, 2, 0);

            BoxView lineBoxView = FenviVex.Common.UIFactory.CreateVertLine();
            // The vertical line shares the dot's column and starts at row 1, so it runs from just
            // below the dot down through the rest of the cell.
            Grid.SetColumn(lineBoxView, 1);
            Grid.SetRow(lineBoxView, 1);
            Grid.SetRowSpan(lineBoxView, 6);
            mainGrid.Children.Add(lineBoxView);

            Label followUpTextLab = new Label { FontSize = 14, TextColor = Color.FromHex("#333333"), Text = "跟进内容:" };
            // The right margin keeps the follow-up text 12 units from the cell's edge.
            showFollowUpTextLab = new Label { FontSize = 14, TextColor = Color.FromHex("#afafaf"), Margin = new Thickness(0, 0, 12, 0) };

            Grid contentGrid = new Grid
            {
                ColumnDefinitions = {
                    new ColumnDefinition{ Width =  GridLength.Auto},
                    new ColumnDefinition{ Width =new GridLength(1,GridUnitType.Star) }
                }
            };
            // The caption column sizes to its text and the content takes the rest of the row.
            contentGrid.Children.Add(followUpTextLab, 0, 0);
            contentGrid.Children.Add(showFollowUpTextLab, 1, 0);
            mainGrid.Children.Add(contentGrid, 2, 2);

            // The separator sits in the 1-unit row and only in column 2, so it does not cross the
            // timeline column.
            mainGrid.Children.Add(FenviVex.Common.UIFactory.CreateHorLine(), 2, 4);

            View = mainGrid;

            // These bindings set no source of their own and resolve against the BindingContext the
            // cell passes to its view, expected to be a ShowFollowUpModel.
            showFollowUpTextLab.SetBinding<ShowFollowUpModel>(Label.TextProperty, m => m.ContentTextStr);
            showTimeLab.SetBinding<ShowFollowUpModel>(Label.TextProperty, m => m.TimeStr);
        }

        Label _showTimeLab;
        private Label showTimeLab
        {
            get
            {
                return _showTimeLab;
            }
            set
            {
                if (object.Equals(_showTimeLab, value))
                {
                    return;
                }
                _showTimeLab = value;
                OnPropertyChanged("showTimeLab");
            }
        }

        Label _showFollowUpTextLab;
        private Label showFollowUpTextLab
        {
            get
            {
                return _showFollowUpTextLab;
            }
            set
            {
                if (object.Equals(_showFollowUpTextLab, value))
                {
                    return;
                }
                _showFollowUpTextLab = value;
                OnPropertyChanged("showFollowUpTextLab");
            }
        }

        /// <summary>
        /// Its properties raise no change notification, so the labels show the values present when
        /// the binding context is assigned.
        /// </summary>
        public class ShowFollowUpModel
        {
            //显示使用
            public string TimeStr { get; set; }

            public string ContentTextStr { get; set; }
        }

    }
}
