/*
 * Builds a list row that shows one record's number, creation date text and completion status, all
 * read by data binding from the cell's BindingContext. The constructor creates the labels and
 * binds their text to the SourceNum, CreateDateTimeStr and CompletedStr properties. It binds the
 * status color to isRed and a tap recognizer's command to ItemCommand. It then places the labels
 * in a grid above a full-width horizontal line. The public properties expose these controls and
 * raise change notification when replaced.
 */
using System;
using FFImageLoading.Forms;
using FenviVex.Common;
using FenviVex.Services;
using Xamarin.Forms;
using FFImageLoading.Transformations;

namespace FenviVex.Control
{
    public class HouseApplyRecordViewCell : ViewCell
    {
        /// <summary>
        /// Backing fields for the public label properties, assigned once in the constructor through
        /// those properties.
        /// </summary>
        Label houseIDLabel, applyTimeLabel, stutasLabel;
        public Label HouseIDLabel
        {
            get { return houseIDLabel; }
            set
            {
                // Assigning the same instance again returns early, so OnPropertyChanged fires only
                // when a different control is actually set.
                if (object.Equals(houseIDLabel, value))
                {
                    return;
                }
                houseIDLabel = value;
                OnPropertyChanged("HouseIDLabel");
            }
        }
        public Label ApplyTimeLabel
        {
            get { return applyTimeLabel; }
            set
            {
                if (object.Equals(applyTimeLabel, value))
                {
                    return;
                }
                applyTimeLabel = value;
                OnPropertyChanged("ApplyTimeLabel");
            }
        }
        public Label StutasLabel
        {
            get { return stutasLabel; }
            set
            {
                if (object.Equals(stutasLabel, value))
                {
                    return;
                }
                stutasLabel = value;
                OnPropertyChanged("StutasLabel");
            }
        }

        TapGestureRecognizer currentGesture;
        public TapGestureRecognizer CurrentGesture
        {
            get { return currentGesture; }
            set
            {
                if (object.Equals(currentGesture, value))
                {
                    return;
                }
                currentGesture = value;
                OnPropertyChanged("CurrentGesture");
            }
        }



        /// <summary>
        /// Every shown value comes from bindings, so the literal texts set here appear only until
        /// the BindingContext supplies values.
        /// </summary>
        public HouseApplyRecordViewCell()
        {
            var houseIDLabelTitle = UIFactory.CreateLabel("房源编号：");
            HouseIDLabel = UIFactory.CreateLabel("房源编号");
            HouseIDLabel.SetBinding(Label.TextProperty, new Binding("SourceNum"));
            var applyTiemLabelTitle = UIFactory.CreateLabel("申请日期：");
            ApplyTimeLabel = UIFactory.CreateLabel("房源编号：");
            ApplyTimeLabel.SetBinding(Label.TextProperty, new Binding("CreateDateTimeStr"));
            // The status text starts with a fixed default until CompletedStr is bound, and its
            // color follows whatever the bound item exposes as isRed.
            StutasLabel = new Label() { Text = "未处理", FontSize = 14, VerticalTextAlignment = TextAlignment.Center };
            StutasLabel.HorizontalOptions = LayoutOptions.End;
            StutasLabel.SetBinding(Label.TextColorProperty, new Binding("isRed"));
            StutasLabel.SetBinding(Label.TextProperty, new Binding("CompletedStr"));
            CurrentGesture = new TapGestureRecognizer();
            CurrentGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ItemCommand"));
            // The "." path binds the parameter to the whole bound item, so the command receives
            // the record object itself.
            CurrentGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            // Columns are a 15-unit left margin, an auto-width column for the label stacks, a star
            // column taking the remaining width, and a 10-unit right margin. Rows are two fixed
            // 40-unit rows and an auto row for the separator.
            var content = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition {Width = 15},
                    new  ColumnDefinition {Width = GridLength.Auto},
                    new  ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)},
                    new  ColumnDefinition{Width = 10}
                },
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition {Height = 40},
                    new RowDefinition{Height = 40},
                    new RowDefinition
                    {
                        Height = GridLength.Auto
                    },
                }
            };
            var topStack = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { houseIDLabelTitle, HouseIDLabel } };
            var bottomstack = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { applyTiemLabelTitle, ApplyTimeLabel } };
            content.Children.Add(topStack, 1, 0);
            // The status sits in the star column of the first row, and End alignment pushes it
            // against the right margin.
            content.Children.Add(StutasLabel, 2, 0);
            content.Children.Add(bottomstack, 1, 1);
            // Left 0, right 4, top 2, bottom 3 spans all four columns of the third row, so the
            // line runs across the margins too.
            content.Children.Add(UIFactory.CreateHorLine(), 0, 4, 2, 3);
            this.View = content;

        }
    }

}
