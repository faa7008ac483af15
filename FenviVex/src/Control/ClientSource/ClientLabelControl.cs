/*
 * Shows MoreFilter items as tappable cells in a two-column grid and raises ItemTapped with the
 * tapped item. Assigning ItemsSource unhooks the old collection, adds two equal columns and enough
 * auto-height rows for the items, subscribes to the new collection's changes, then replays all
 * current items through OnCollectionChanged as one Add. OnCollectionChanged removes cells whose
 * BindingContext matches removed items and builds a coloured StackLayout with a bound label plus a
 * transparent tap overlay for each new item. Label font size is then set from the platform and a
 * device-size string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Xamarin.Forms;
using System.Linq;
using FFImageLoading.Forms;
using FenviVex.Common;
using FenviVex.Models;
using AsNum.XFControls;

namespace FenviVex.Control.ClientSource
{
    public class ClientLabelControl : ContentView
    {
        /// <summary>
        /// Defaults to null and one-way binding; every change of value, including through a
        /// binding, runs OnItemsSourceChanged, which lays out the grid for the new source.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
       BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(ClientLabelControl), null,
                               propertyChanged: OnItemsSourceChanged, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// One recognizer instance is shared by every overlay BoxView, so OnTapped tells cells
        /// apart only through the sender's BindingContext.
        /// </summary>
        TapGestureRecognizer _tapGestureRecognizer;

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        private Grid itemsPanel;
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)GetValue(ItemsSourceProperty);
            }
            set
            {
                if (object.Equals(this.ItemsSource, value))
                {
                    return;
                }
                SetValue(ItemsSourceProperty, value);
                OnPropertyChanged("ItemsSource");
            }
        }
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

        public ClientLabelControl() : base()
        {
            // The grid is the control's only content; the 15-unit side margins inset both columns.
            itemsPanel = new Grid() { };
            this.Content = ItemsPanel;
            itemsPanel.Margin = new Thickness(15, 0, 15, 0);

            _tapGestureRecognizer = new TapGestureRecognizer();
            _tapGestureRecognizer.Tapped += OnTapped;

        }

        private void OnTapped(object sender, EventArgs e)
        {
            // The sender is an overlay BoxView whose BindingContext is its item, so a context that
            // is not a MoreFilter gives a null item in the event.
            BindableObject bindable = (BindableObject)sender;
            MoreFilter item = bindable.BindingContext as MoreFilter;
            if (ItemTapped != null)
            {
                // Listeners find the item in ItemTappedEventArgs.Item; the group argument is
                // always null.
                ItemTapped(this, new ItemTappedEventArgs(null, item));
            }
        }

        static void OnItemsSourceChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            // Any exception while building, for example reading Title from an item that is not a
            // MoreFilter, is caught and dropped, leaving the grid as far as it got.
            try
            {
                var self = bindable as ClientLabelControl;

                // Unsubscribing stops later changes in the old collection from adding or removing
                // cells here.
                if (oldValue is INotifyCollectionChanged sourceChanged)
                {
                    sourceChanged.CollectionChanged -= self.OnCollectionChanged;
                }

                // A null source returns after unsubscribing; existing cells, rows and columns stay
                // in place.
                if (newValue == null)
                {
                    return;
                }

                self.itemsPanel.ColumnSpacing = 8;
                self.itemsPanel.RowSpacing = 15;

                // These copies are used only to count rows. The cells for the items already in
                // the source are created below, through OnCollectionChanged.
                var mList = new List<MoreFilter>();
                foreach (var item in (IEnumerable)newValue)
                {
                    var filter = item as MoreFilter;
                    mList.Add(new MoreFilter()
                    {
                        Title = filter.Title,
                        IsSelected = filter.IsSelected
                    });
                }
                for (int i = 0; i < 2; i++)
                {
                    self.itemsPanel.ColumnDefinitions.Add(new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    });
                }

                var rows = 0;
                // Rows are the item count halved and rounded up: 5 items give 5/2 + 1 = 3 rows, 4
                // give 2, and an empty source gives none.
                if (mList.Count % 2 == 0)
                {
                    rows = mList.Count / 2;
                }
                else
                {
                    rows = mList.Count / 2 + 1;
                }
                for (int i = 0; i < rows; i++)
                {
                    self.itemsPanel.RowDefinitions.Add(new RowDefinition
                    {
                        Height = GridLength.Auto
                    });
                }

                //添加监听
                if (newValue is INotifyCollectionChanged)
                {
                    (newValue as INotifyCollectionChanged).CollectionChanged += self.OnCollectionChanged;
                }
                // Replaying the whole contents as one Add event builds the initial cells through
                // the same path as later changes; OldItems is null, so nothing is removed.
                self.OnCollectionChanged(newValue, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, ((IEnumerable)newValue).Cast<object>().ToList()));

                self.UpdateChildrenLayout();
                self.InvalidateLayout();
            }
            catch (Exception)
            {

            }
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            //删除
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Reset clears every child but keeps the row and column definitions.
                ItemsPanel.Children.Clear();
            }
            if (e.OldItems != null)
            {
                foreach (var oldItem in e.OldItems)
                {
                    // Both views of a cell carry the item as BindingContext, so both are found;
                    // ToList copies the matches so the children collection is not changed while it
                    // is enumerated.
                    foreach (var child in ItemsPanel.Children.Where(v => object.Equals(v.BindingContext, oldItem)).ToList())
                    {
                        ItemsPanel.Children.Remove(child);
                    }
                }
                base.UpdateChildrenLayout();
                InvalidateLayout();
            }

            //添加
            if (e.NewItems == null)
            {
                return;
            }
            // Labels are collected so their font size can be set together once every cell exists.
            var titleLabs = new List<Label>();

            BoxView space;

            foreach (var item in e.NewItems)
            {
                var filterItem = item as MoreFilter;
                // Each item gets its own TitleLab, with this context and these bindings.
                var TitleLab = new Label { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Center };
                titleLabs.Add(TitleLab);
                TitleLab.BindingContext = filterItem;
                TitleLab.SetBinding<MoreFilter>(Label.TextProperty, m => m.Title);
                // Text colour here and background colour below come from SelectedTextColor and
                // SelectedBackColor, so a cell's look follows its item's selection properties.
                TitleLab.SetBinding<MoreFilter>(Label.TextColorProperty, m => (object)m.SelectedTextColor);


                StackLayout StackLay;

                StackLay = new StackLayout { HeightRequest = 30, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, Spacing = 0 };
                StackLay.BindingContext = filterItem;
                StackLay.SetBinding<MoreFilter>(VisualElement.BackgroundColorProperty, m => (object)m.SelectedBackColor);
                StackLay.Children.Add(TitleLab);

                // The overlay is added after the StackLayout in the same grid cell, so it lies on
                // top and receives the taps.
                space = new BoxView { HeightRequest = 30, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Center, BackgroundColor = Color.Transparent };
                space.BindingContext = filterItem;
                if (!space.GestureRecognizers.Contains(_tapGestureRecognizer))
                {
                    space.GestureRecognizers.Add(_tapGestureRecognizer);
                }

                space.BindingContext = item;

                // Placement uses the item's own Index, not its position in the event: the
                // remainder picks the column and the quotient the row, so Index 5 goes to column
                // 1, row 2.
                var index = filterItem.Index;
                var r = index % 2;
                var c = index / 2;
                ItemsPanel.Children.Add(StackLay, r, c);
                ItemsPanel.Children.Add(space, r, c);                
            }

            // On iOS, IPHONE_SIZE_4.0 gives 12, any other non-empty device string gives 14, and a
            // null or empty one leaves the default size; every other platform gets 14.
            if (Device.RuntimePlatform == "iOS")
            {
                if ((FenviVex.Common.UIFactory.SetEquipment() != null) && (!(FenviVex.Common.UIFactory.SetEquipment() == "")))
                {
                    if (FenviVex.Common.UIFactory.SetEquipment() == "IPHONE_SIZE_4.0")
                    {
                        titleLabs.ForEach(l => l.FontSize = 12);
                    }
                    else
                    {
                        titleLabs.ForEach(l => l.FontSize = 14);
                    }
                }

            }
            else
            {
                titleLabs.ForEach(l => l.FontSize = 14);
            }
            base.UpdateChildrenLayout();
            InvalidateLayout();
        }
    }
}
