/*
 * Builds a list cell for a news entry: two visible labels are bound to a NewsItem's title and
 * publish time, and a tap recognizer on the whole row binds its command to the item's ItemCommand.
 * Each view is created and bound in the constructor, then placed in a two-row grid whose second
 * row holds a horizontal separator. The properties only swap the stored view and raise a change
 * notification; a view assigned after construction is not put into the grid.
 */
using System;
using System.Linq.Expressions;

using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Services;
namespace FenviVex.Control
{
    public class NewsCell: ViewCell
    {
        /// <summary>
        /// 标题文本
        /// </summary>
        private Label titleLabel;

        /// <summary>
        /// 发布时间
        /// </summary>
        private Label publishTimeLabel;

        /// <summary>
        /// Id
        /// </summary>
        private Label idLabel;
        /// <summary>
        /// Item的Gesture
        /// </summary>
        private TapGestureRecognizer gesture;

        /// <summary>
        /// Exposes the created views; the setters skip the notification when the same instance is
        /// assigned again.
        /// </summary>
        public Label Title
        {
            get { return titleLabel; }
            set
            {
                if (object.Equals(titleLabel, value))
                {
                    return;
                }
                titleLabel = value;

                OnPropertyChanged("Title");
            }
        }

        public Label PublishTime
        {
            get { return publishTimeLabel; }
            set
            {
                if (object.Equals(publishTimeLabel, value))
                {
                    return;
                }
                publishTimeLabel = value;

                OnPropertyChanged("PublishTime");
            }
        }

        public Label Id
        {
            get { return idLabel; }
            set
            {
                if (object.Equals(idLabel, value))
                {
                    return;
                }
                idLabel = value;

                OnPropertyChanged("Id");
            }
        }

        public TapGestureRecognizer Gesture
        {
            get { return gesture; }
            set
            {
                if (object.Equals(gesture, value))
                {
                    return;
                }
                gesture = value;

                OnPropertyChanged("Gesture");
            }
        }

        public NewsCell()
        {
            this.Title = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            // Typed bindings resolve against the cell's BindingContext, so each label follows
            // whichever NewsItem the list assigns to the cell.
            this.Title.SetBinding<NewsItem>(Label.TextProperty, m => m.Title);

            this.PublishTime = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 12,
                Margin = new Thickness(0, 0, 15, 0)
            };
            this.PublishTime.SetBinding<NewsItem>(Label.TextProperty, m => m.PublishedTime);

            // Not added to the grid below, so it takes no place in the layout; its Text still
            // follows the item's Id.
            this.Id = new Label()
            {
                IsVisible = false
            };
            this.Id.SetBinding<NewsItem>(Label.TextProperty, m => m.Id);

            this.Gesture = new TapGestureRecognizer();
            this.Gesture.SetBinding<NewsItem>(TapGestureRecognizer.CommandProperty, m => m.ItemCommand);
            // The "." path binds the parameter to the bound NewsItem itself, so a tap runs
            // ItemCommand with the tapped item as its argument.
            this.Gesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

            var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            // Columns are a fixed 15-unit left inset, the title taking all remaining width, the
            // publish time sized to its text (plus its own 15-unit right margin), and a zero-width
            // column.
            grid.ColumnDefinitions = new ColumnDefinitionCollection
					{
						new ColumnDefinition { Width = new GridLength (15) },
						new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = new GridLength (0) }
					};
            // Row 0 is a fixed 45-unit line for the text; row 1 sizes itself to the separator.
            grid.RowDefinitions = new RowDefinitionCollection()
            {
                new RowDefinition(){Height=new GridLength(45)},
                new RowDefinition(){Height=GridLength.Auto}
            };


            grid.Children.Add(this.Title, 1, 0);
            grid.Children.Add(this.PublishTime, 2, 0);
            // Spans column 1 up to column 3 (exclusive) in row 1, so the line runs under both
            // title and time but starts after the 15-unit inset.
            grid.Children.Add(UIFactory.CreateHorLine(), 1, 3, 1, 2);

            // Attaching the recognizer to the grid makes the whole row tappable, not just the
            // labels.
            grid.GestureRecognizers.Add(Gesture);

            View = grid;
        }
    }
}
