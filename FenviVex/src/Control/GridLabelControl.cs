/*
 * Lays out a bindable collection of MoreFilter items as a four-column grid of tappable labels and
 * re-raises taps as an ItemTapped event. Setting ItemsSource rebuilds the grid's columns and rows.
 * It then hooks the new collection's change notifications and replays every existing item through
 * OnCollectionChanged as an Add event. As a result, initial items and later additions are built
 * the same way. Each item takes two grid children in one cell: a colored StackLayout holding the
 * label, and a transparent BoxView on top that carries the one shared tap recognizer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using FenviVex.Common;
using FenviVex.Models;
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class GridLabelControl : ContentView
    {
        //定义触发器
        private TapGestureRecognizer _tapGestureRecognizer;

        //定义默认布局
        private Grid itemsPanel;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable) GetValue(ItemsSourceProperty); }

            set
            {
                if (object.Equals(ItemsSource, value))
                    return;

                SetValue(ItemsSourceProperty, value);
                OnPropertyChanged("ItemsSource");
            }
        }

        /// <summary>
        /// The change callback OnItemsSourceChanged fires only when the stored value actually
        /// changes, so assigning the same collection again does not rebuild the grid.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof (IEnumerable), typeof (GridLabelControl), null,
                propertyChanged: OnItemsSourceChanged);

        public Grid ItemsPanel
        {
            get { return itemsPanel; }
            set
            {
                if (object.Equals(itemsPanel, value)) return;

                itemsPanel = value;
                OnPropertyChanged("ItemsPanel");
            }
        }

        //处理集合改变触发的动作,初始化宽高
        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                // The old collection's handler is detached before anything else, so a replaced
                // collection stops driving this grid even if the new value is null.
                GridLabelControl collection = bindable as GridLabelControl;
                if (oldValue is INotifyCollectionChanged)
                    (oldValue as INotifyCollectionChanged).CollectionChanged -= collection.OnCollectionChanged;
                if (newValue == null)
                    return;
                collection.itemsPanel.ColumnSpacing = 8;
                collection.itemsPanel.RowSpacing = 15;

                //initialize the child's measure with the collection size
                List<MoreFilter> collectionChild = new List<MoreFilter>();

                // Only the count of this copied list is used below. Each item is cast to
                // MoreFilter, so any non-MoreFilter item throws and is swallowed by the catch.
                foreach (object item in (IEnumerable) newValue)
                {
                    MoreFilter moreFilter = item as MoreFilter;
                    collectionChild.Add(new MoreFilter()
                    {
                        Title = moreFilter.Title,
                        IsSelected = moreFilter.IsSelected
                    });
                }

                collection.itemsPanel.Children.Clear();
                collection.itemsPanel.ColumnDefinitions.Clear();
                collection.itemsPanel.RowDefinitions.Clear();
                // Four equal star-width columns, matching the modulo-4 placement in
                // OnCollectionChanged.
                for (int i = 0; i < 4; i++)
                {
                    collection.itemsPanel.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    });
                }

                //动态计算Grid布局的行数
                int rowsNum = 0;
                // Rows are the count divided by four, rounded up. For example, 9 items give 9 % 4
                // = 1, so 9 / 4 + 1 = 3 auto-height rows.
                if (collectionChild.Count%4 == 0)
                {
                    rowsNum = collectionChild.Count/4;
                }
                else
                {
                    rowsNum = collectionChild.Count/4 + 1;
                }
                for (int i = 0; i < rowsNum; i++)
                {
                    collection.itemsPanel.RowDefinitions.Add(new RowDefinition()
                    {
                        Height = GridLength.Auto
                    });
                }
                // Subscribing before the replay loop means items added to the collection later
                // take the same path as the replayed ones.
                if (newValue is INotifyCollectionChanged)
                    (newValue as INotifyCollectionChanged).CollectionChanged += collection.OnCollectionChanged;
                foreach (object item in (IEnumerable) newValue)
                    collection.OnCollectionChanged(newValue,
                        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));

                collection.UpdateChildrenLayout();
                collection.InvalidateLayout();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 处理集合改变响应的事件(映射方法)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            if (e.Action == NotifyCollectionChangedAction.Reset)
                ItemsPanel.Children.Clear();

            if (e.OldItems != null)
            {
                // Each item owns two consecutive children, so item n occupies children 2n and
                // 2n+1. After the first RemoveAt the second child shifts down, which is why the
                // same index is removed twice. For example, OldStartingIndex 3 removes children 6
                // and 7.
                ItemsPanel.Children.RemoveAt(e.OldStartingIndex * 2);
                ItemsPanel.Children.RemoveAt(e.OldStartingIndex * 2);
                UpdateChildrenLayout();
                InvalidateLayout();
            }

            if (e.NewItems == null)
                return;


            // One label is created per event and reused by every item in e.NewItems; its bindings
            // are reset for each item.
            Label lbMoreFilter = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            foreach (object item in e.NewItems)

            {
                MoreFilter moreFilter = item as MoreFilter;
                lbMoreFilter.BindingContext = moreFilter;
                lbMoreFilter.SetBinding<MoreFilter>(Label.TextProperty, m => m.Title);
                lbMoreFilter.SetBinding<MoreFilter>(Label.TextColorProperty, m => m.SelectedTextColor);

                StackLayout selStackLayout = new StackLayout
                {
                    Spacing = 0,
                    HeightRequest = 30,
                    WidthRequest = 76,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                };
                selStackLayout.BindingContext = moreFilter;
                selStackLayout.SetBinding<MoreFilter>(StackLayout.BackgroundColorProperty,
                    m => m.SelectedBackColor);
                selStackLayout.Children.Add(lbMoreFilter);

                //地遮罩层
                BoxView boxView = new BoxView()
                {
                    HeightRequest = 30,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = Color.Transparent
                };
                boxView.BindingContext = moreFilter;

                if (
                    !boxView.GestureRecognizers.Contains(_tapGestureRecognizer))
                    boxView.GestureRecognizers.Add(_tapGestureRecognizer);
                boxView.BindingContext = item;

                //动态添加来自Collections的数据
                int col = moreFilter.Index%4;
                int row = moreFilter.Index/4;

                //从ItemsPanel删除比最大Index大的元素
                for (int i = 0; i < itemsPanel.Children.Count; i++)
                {
                    // Every child's BindingContext must be a MoreFilter here, or the Index read
                    // throws.
                    MoreFilter child =
                        (itemsPanel.Children[i].BindingContext as MoreFilter);
                    if (child.Index > moreFilter.Index)
                    {
                        itemsPanel.Children.RemoveAt(i);
                        // Stepping back after RemoveAt keeps the element that shifted into slot i
                        // from being skipped.
                        i--;
                    }
                }
                // The BoxView is added after the StackLayout in the same cell, so it sits on top
                // and receives the taps.
                ItemsPanel.Children.Add(selStackLayout, col, row);
                ItemsPanel.Children.Add(boxView, col, row);
            }



            // The font size is set after the loop. On iOS it is left unchanged when
            // UIFactory.SetEquipment() returns null or an empty string. A return of
            // "IPHONE_SIZE_4.0" gives size 12, and anything else gives 14.
            if (Device.RuntimePlatform == "iOS")
            {
                if (UIFactory.SetEquipment() != null && UIFactory.SetEquipment() != "")
                {
                    if (UIFactory.SetEquipment() == "IPHONE_SIZE_4.0")
                    {
                        lbMoreFilter.FontSize = 12;
                    }
                    else
                    {
                        lbMoreFilter.FontSize = 14;
                    }
                }
            }
            else
            {
                lbMoreFilter.FontSize = 14;
            }

            UpdateChildrenLayout();
            InvalidateLayout();
        }


        public event EventHandler<ItemTappedEventArgs> ItemTapped;


        public GridLabelControl()
        {
            // The grid must exist before Content is assigned, because the ItemsPanel getter
            // returns this field.
            this.itemsPanel = new Grid();
            this.Content = ItemsPanel;
            this.itemsPanel.Margin = new Thickness(15, 0, 15, 0);
            // A single recognizer instance is shared by all BoxViews, so OnTapped tells items
            // apart by the sender's BindingContext.
            this._tapGestureRecognizer = new TapGestureRecognizer();
            _tapGestureRecognizer.Tapped += OnTapped;
        }

        private void OnTapped(object sender, EventArgs e)
        {
            BindableObject frame = (BindableObject) sender;
            // The group argument of ItemTappedEventArgs is passed as null. Subscribers get the
            // tapped MoreFilter as the item, or null if the context is not a MoreFilter.
            MoreFilter item = frame.BindingContext as MoreFilter;
            if (this.ItemTapped != null)
            {
                this.ItemTapped(this, new ItemTappedEventArgs(null, item));
            }
        }
    }
}
