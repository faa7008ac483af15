/*
 * Renders a one-row tab strip in which each item is a cell showing a title label and an image
 * bound to the item's model. Items come from the ItemsSource property or from a collection-change
 * handler. Each item's cell gets a transparent BoxView on top that carries one shared tap
 * recognizer. A tap reads the tapped BoxView's binding context and reports it to subscribers
 * through ItemTapped.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Collections;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenviVex.Models;

namespace FenviVex.Control
{
    /// <summary>
    /// The constructor builds the grid and the tap recognizer, and both must exist before items are
    /// added, because the item builders write into itemsPanel and attach _tapGestureRecognizer.
    /// </summary>
    public class CanAshFilterControl : ContentView
    {
        /// <summary>
        /// When the value changes, OnItemsSourceChanged runs and adds the new sequence's items to
        /// the existing grid.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(FilterControl), null, BindingMode.OneWay, null, OnItemsSourceChanged);

        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        /// <summary>
        /// Stores the command behind SelectedCommand, with a default of null.
        /// </summary>
        public static readonly BindableProperty SelectCommandProperty = BindableProperty.Create<FilterControl, ICommand>(x => x.SelectedCommand, default(ICommand), propertyChanged: null);

        public ICommand SelectedCommand
        {
            get { return (ICommand)GetValue(SelectCommandProperty); }

            set
            {
                // Returning early on an equal value skips both SetValue and the extra change
                // notification.
                if (object.Equals(SelectedCommand, value))
                {

                    return;
                }

                SetValue(SelectCommandProperty, value);
                OnPropertyChanged("SelectedCommand");
            }
        }

        /// <summary>
        /// A single recognizer instance is shared by every item's overlay, so OnTapped tells items
        /// apart only by the sender's binding context.
        /// </summary>
        private TapGestureRecognizer _tapGestureRecognizer;

        private Grid itemsPanel;

        /// <summary>
        /// Runs on the static property-changed path, so it reaches instance state through the
        /// bindable cast to CanAshFilterControl.
        /// </summary>
        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                // A null source adds nothing and leaves the grid's current children as they are.
                if (newValue == null)
                {
                    return;
                }

                var _this = bindable as CanAshFilterControl;

                //需要获取数据源循环创建控件
                foreach (var item in (IEnumerable)newValue)
                {
                    var itemModel = item as CanAshPivotItemModel;
                    var label = new Label() { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Center, FontSize = 14 };
                    label.BindingContext = itemModel;
                    label.SetBinding(Label.TextProperty, "Title");

                    // The label's Text is read right after binding to Title. For the two fixed
                    // titles the label gets constant white-on-gray colors; other titles bind their
                    // colors to the model.
                    if (label.Text == "商铺" || label.Text == "写字楼")
                    {
                        label.TextColor = Color.White;
                        label.BackgroundColor = Color.Gray;
                    }
                    else
                    {
                        label.SetBinding(Label.TextColorProperty, "SelectedColor");
                        label.SetBinding(BackgroundColorProperty, "BackgroudColor");
                    }

                    var image = new Image { Aspect = Aspect.Fill, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(4, 0, 0, 0) };
                    image.BindingContext = itemModel;
                    image.SetBinding(Image.SourceProperty, "SelectedImage");
                    var labelWithImage = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        BackgroundColor = Color.White,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    };
                    labelWithImage.BindingContext = itemModel;
                    labelWithImage.Children.Add(label);
                    labelWithImage.Children.Add(image);

                    // The overlay fills the cell and has no color, so it catches taps without
                    // hiding the label and image below it.
                    var touchContainer = new BoxView
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.Fill,
                        BackgroundColor = Color.Transparent,
                    };
                    touchContainer.BindingContext = itemModel;
                    touchContainer.GestureRecognizers.Add(_this._tapGestureRecognizer);

                    // The item's Index picks the column, and the row is always 0. For example, an
                    // item with Index 2 lands in the third of the four star columns.
                    _this.itemsPanel.Children.Add(new StackLayout
                    {
                        BackgroundColor = Color.White,
                        Children = { labelWithImage }
                    }, itemModel.Index, 0);

                    // The overlay is added after the visual stack in the same cell, so it sits on
                    // top and receives the taps.
                    _this.itemsPanel.Children.Add(touchContainer, itemModel.Index, 0);
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Handles a removal first and an addition second, so a replace event removes one child and
        /// then appends the new cells.
        /// </summary>
        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // REMOVE
            if (e.OldItems != null)
            {
                // Removes a single grid child at the event's old starting index and then forces a
                // new layout pass.
                ItemsPanel.Children.RemoveAt(e.OldStartingIndex);
                UpdateChildrenLayout();
                InvalidateLayout();
            }

            // ADD
            if (e.NewItems == null) return;
            foreach (var item in e.NewItems)
            {
                var itemModel = item as CanAshPivotItemModel;
                var label = new Label() { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Center, FontSize = 14 };
                label.BindingContext = itemModel;
                label.SetBinding(Label.TextProperty, "Title");
                label.SetBinding(Label.TextColorProperty, "SelectedColor");
                var image = new Image { VerticalOptions = LayoutOptions.Center, Margin = new Thickness(4, 0, 0, 0) };
                image.BindingContext = itemModel;
                image.SetBinding(Image.SourceProperty, "SelectedImage");
                var labelWithImage = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Children = { label, image }
                };

                var touchContainer = new BoxView
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill,
                    BackgroundColor = Color.Transparent
                };
                touchContainer.BindingContext = itemModel;
                // Attaches the shared recognizer only if it is missing, so one overlay never holds
                // it twice.
                if (!touchContainer.GestureRecognizers.Contains(_tapGestureRecognizer))
                {
                    touchContainer.GestureRecognizers.Add(_tapGestureRecognizer);
                }
                // Resets the context to the raw item, and OnTapped later casts that item back to
                // the model type.
                touchContainer.BindingContext = item;
                ItemsPanel.Children.Add(labelWithImage, itemModel.Index, 0);
                ItemsPanel.Children.Add(touchContainer, itemModel.Index, 0);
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
                // Stores the panel and raises a change notification only when the new grid differs
                // from the current one.
                if (object.Equals(itemsPanel, value))
                {

                    return;
                }

                itemsPanel = value;
                OnPropertyChanged("ItemsPanel");
            }
        }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public CanAshFilterControl()
        {
            itemsPanel = new Grid()
            {
                ColumnSpacing = 1.0,
                RowSpacing = 0
            };
            this.Content = ItemsPanel;
            _tapGestureRecognizer = new TapGestureRecognizer();
            _tapGestureRecognizer.Tapped += OnTapped;

            // Cell stacks are white, so the one-unit column gaps let this light gray show through
            // as separators.
            this.BackgroundColor = Color.FromHex("#eeeeee");
            itemsPanel.ColumnSpacing = 1;
            itemsPanel.RowSpacing = 0;
            // Adds four equal star columns, which share the control's width evenly.
            for (int i = 0; i < 4; i++)
            {
                itemsPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            // The single row is 45 units high, which fixes the strip's height.
            itemsPanel.RowDefinitions = new RowDefinitionCollection { new RowDefinition { Height = 45 } };
        }

        /// <summary>
        /// Handles taps from every overlay, because all of them share the same recognizer.
        /// </summary>
        private void OnTapped(object sender, EventArgs e)
        {
            var layoutSender = (BindableObject)sender;

            // If the context is not a CanAshPivotItemModel, itemModel is null and the event still
            // fires with a null item.
            var itemModel = layoutSender.BindingContext as CanAshPivotItemModel;

            // Raises ItemTapped with a null group and the tapped model as the item.
            if (ItemTapped != null)
                ItemTapped(this, new ItemTappedEventArgs(null, itemModel));
        }
    }
}
