/*
 * Renders a vertical history timeline: the ItemsPanel grid gets one auto-height row per ListItem,
 * each holding a small grid with a dot, a date label, a vertical line, a wrapping content label
 * and a separator. Assigning ItemsSource clears the panel and rebuilds every entry, binding each
 * entry's views directly to its item. Changes inside the collection do not alter the layout; only
 * a new assignment of ItemsSource redraws it.
 */
using System;
using Xamarin.Forms;
using System.Collections;
using System.Collections.Specialized;
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using FenviVex.Common;

namespace FenviVex.Control.ClientSource
{
    public class HistoryListControl : ContentView
    {
        /// <summary>
        /// Defaults to two-way binding; every change of value triggers a full rebuild in
        /// OnItemsSourceChanged.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
       BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(HistoryListControl), null,
                               propertyChanged: OnItemsSourceChanged, defaultBindingMode: BindingMode.TwoWay);

        private Grid itemsPanel;
        public Grid ItemsPanel
        {
            get
            {
                return itemsPanel;
            }
            set
            {
                if (object.Equals(this.itemsPanel, value))
                {
                    return;
                }
                itemsPanel = value;
                OnPropertyChanged("ItemsPanel");
            }
        }

        static void OnItemsSourceChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            var self = bindable as HistoryListControl;

            if (oldValue is INotifyCollectionChanged sourceChanged)
            {
                sourceChanged.CollectionChanged -= self.OnCollectionChanged;
            }

            // A null source only unsubscribes; the previous entries stay on screen.
            if (newValue == null)
            {
                return;
            }

            // Clearing children and rows first keeps a reassigned source from stacking on top of
            // the old entries.
            self.itemsPanel.Children.Clear();
            self.itemsPanel.RowDefinitions.Clear();

            foreach (var item in (IEnumerable)newValue)
            {
                // Every item must be a ListItem: otherwise helperObj is null and reading its Index
                // below throws.
                var helperObj = item as ListItem;

                // One row is added per item, so with 3 items Index values 0, 1 and 2 each land in
                // a row of their own.
                self.itemsPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                Image yellowPointimage = new Image();
                yellowPointimage.WidthRequest = 12;
                yellowPointimage.HeightRequest = 12;
                yellowPointimage.Source = "yellowpoint.png";//设置图片的系列
                yellowPointimage.Aspect = Aspect.AspectFit;//设置图片的显示方式
                yellowPointimage.VerticalOptions = LayoutOptions.Center;
                yellowPointimage.HorizontalOptions = LayoutOptions.Center;

                // Column 0 sizes to the dot and holds the vertical line; column 1 takes the rest
                // for the date, content and separator.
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
                    new ColumnDefinition{ Width = GridLength.Auto },
                    new ColumnDefinition{ Width = new GridLength(1,GridUnitType.Star) }
                }
                };

                mainGrid.Children.Add(yellowPointimage, 0, 0);

                Label followUpTextLab = new Label { Text = "2017.11.11 12:30", FontSize = 12, TextColor = Color.FromHex("#afafaf"), VerticalOptions = LayoutOptions.Center };
                mainGrid.Children.Add(followUpTextLab, 1, 0);
                // The entry grid is not a cell, so each view gets the item as BindingContext
                // directly; the string paths must match ListItem property names, and the bound
                // value replaces the placeholder text.
                followUpTextLab.BindingContext = helperObj;
                followUpTextLab.SetBinding(Label.TextProperty, "dateTime");

                BoxView lineBoxView = FenviVex.Common.UIFactory.CreateVertLine();
                Grid.SetColumn(lineBoxView,0);
                Grid.SetRow(lineBoxView, 1);
                Grid.SetRowSpan(lineBoxView, 6);
                mainGrid.Children.Add(lineBoxView);

                Label contentLab = UIFactory.CreateLabel("带看反馈:基本确定意向");
                contentLab.BindingContext = helperObj;
                contentLab.LineBreakMode = LineBreakMode.WordWrap;
                contentLab.SetBinding(Label.TextProperty, "content");
                mainGrid.Children.Add(contentLab, 1, 2);

                var lineVisibiale = UIFactory.CreateHorLine();
                lineVisibiale.BindingContext = helperObj;
                // The separator shows or hides per item through the item's IsVisible property.
                lineVisibiale.SetBinding(BoxView.IsVisibleProperty, "IsVisible");
                mainGrid.Children.Add(lineVisibiale, 1, 4);

                // Entries are placed in the panel's single column at the row given by the item's
                // Index, not by enumeration order.
                self.itemsPanel.Children.Add(mainGrid, 0, helperObj.Index);
            }
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

        }

        public HistoryListControl() : base()
        {
            // Zero row spacing stacks entries with no gap between them.
            itemsPanel = new Grid() { RowSpacing=0};
            this.Content = ItemsPanel;
        }

    }
}
