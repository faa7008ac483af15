/*
 * Shows a one-row strip of equal-width tabs, each built from a PivotItemModel as a title label and
 * an image, with a tappable overlay on top that reports the tapped model. Setting ItemsSource
 * clears the grid and rebuilds every tab, placing each in the column given by the model's Index.
 * OnCollectionChanged adds or removes tabs one change at a time instead of rebuilding. All
 * overlays share one TapGestureRecognizer created in the constructor, and OnTapped finds which tab
 * was hit from the sender's BindingContext. Text, colour, image, background and enabled state are
 * taken through bindings on each model.
 */
using FenviVex.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class FilterControl : ContentView
    {
        /// <summary>
        /// Each new non-null value triggers OnItemsSourceChanged, which rebuilds the whole panel.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(FilterControl),null,BindingMode.OneWay,null,
        propertyChanged: OnItemsSourceChanged
          );
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
        public static readonly BindableProperty SelectCommandProperty =
             BindableProperty.Create(nameof(SelectedCommand), typeof(ICommand), typeof(FilterControl));
        /// <summary>
        /// The equality check skips SetValue and the extra change notification when the same
        /// command is assigned again.
        /// </summary>
        public ICommand SelectedCommand
        {
            get { return (ICommand)GetValue(SelectCommandProperty); }
            set
            {
                if (object.Equals(SelectedCommand, value))
                    return;
                SetValue(SelectCommandProperty, value);
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// One recognizer serves every overlay BoxView, so tabs are told apart by the sender passed
        /// to OnTapped, not by the recognizer.
        /// </summary>
        private TapGestureRecognizer _tapGestureRecognizer;
        /// <summary>
        /// Static callback, so it reaches the instance through bindable. A null new value returns
        /// early and leaves the previous tabs in place. Otherwise the panel is emptied first, so
        /// assigning a source again does not stack duplicate tabs in the same cells.
        /// </summary>
        static void OnItemsSourceChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            // If an item is not a PivotItemModel, model is null and reading Index throws. The
            // catch then ends the loop and keeps the tabs built up to that point.
            try
            {
                if ((newValue == null))
                    return;
                var control = bindable as FilterControl;
                control.itemsPanel.Children.Clear();

                foreach (var item in (IEnumerable)newValue)
                {
                    var model = item as PivotItemModel;
                    var backColor = model.Index == 0 ? Color.Red : Color.Transparent;

                    var _textLabel = new Label { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Center, FontSize = 14,
                        BindingContext=model};
                    // The label reads Title and SelectedColor from the model through its
                    // BindingContext.
                    _textLabel.SetBinding<PivotItemModel>(Label.TextProperty, m => m.Title);
                    _textLabel.SetBinding<PivotItemModel>(Label.TextColorProperty, m => m.SelectedColor);

                    var _imageView = new Image
                    {
                        Aspect = Aspect.Fill,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        Margin = new Thickness(4, 0, 0, 0),
                         
                        BindingContext = model
                    };
                    _imageView.SetBinding<PivotItemModel>(Image.SourceProperty, m => m.SelectedImage);
                    // contal holds the label and then the image side by side, centred in the cell.
                    // Its IsEnabled follows IsCanEnabled.
                    var contal = new StackLayout { Orientation = StackOrientation.Horizontal, BackgroundColor=Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.CenterAndExpand, BindingContext=model };
                    contal.Children.Add(_textLabel);
                    contal.Children.Add(_imageView);
                    contal.SetBinding<PivotItemModel>(StackLayout.IsEnabledProperty, m => m.IsCanEnabled);
                    // The box fills the whole cell, so the tap target is the full tab and not just
                    // the text.
                    var backBox = new BoxView { VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill,
                         BackgroundColor =Color.Transparent ,
                         BindingContext = model  };
                    backBox.GestureRecognizers.Add(control._tapGestureRecognizer);
                    backBox.SetBinding<PivotItemModel>(BoxView.BackgroundColorProperty, m => m.SelectedBackColor);
                    backBox.SetBinding<PivotItemModel>(BoxView.IsEnabledProperty, m => m.IsCanEnabled);
                    var containerLayout = new StackLayout { BackgroundColor =Color.White};
                    containerLayout.Children.Add(contal);
                    containerLayout.VerticalOptions = LayoutOptions.Fill;
                    // Index picks the column; for example, Index 2 lands in the third star column.
                    // The container is added before backBox, so the box is drawn above it in the
                    // same cell and receives the taps. The white container on the grey control
                    // background, with ColumnSpacing 1, leaves a one-unit grey gap between tabs.
                    control.itemsPanel.Children.Add(containerLayout, model.Index, 0);
                    control.itemsPanel.Children.Add(backBox, model.Index, 0);
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// For a removal it drops the single panel child at OldStartingIndex and lays the panel out
        /// again. For additions it builds each new tab as OnItemsSourceChanged does, but without
        /// the white wrapper and without the background and enabled bindings on the box.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                ItemsPanel.Children.RemoveAt(e.OldStartingIndex);
                UpdateChildrenLayout();
                InvalidateLayout();
            }
            if (e.NewItems == null)
                return;
            foreach (var item in (IEnumerable)e.NewItems)
            {
                var model = item as PivotItemModel;

                var _textLabel = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 14,
                    BindingContext = model
                };
                _textLabel.SetBinding<PivotItemModel>(Label.TextProperty, m => m.Title);
                _textLabel.SetBinding<PivotItemModel>(Label.TextColorProperty, m => m.SelectedColor);

                var _imageView = new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(4, 0, 0, 0),
                    BindingContext = model
                };
                _imageView.SetBinding<PivotItemModel>(Image.SourceProperty, m => m.SelectedImage);
                
                var contal = new StackLayout { Orientation = StackOrientation.Horizontal,  HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.CenterAndExpand };
                
                contal.Children.Add(_textLabel);
                contal.Children.Add(_imageView);
                
                var backBox = new BoxView
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill,
                    BackgroundColor = Color.Transparent,
                    BindingContext = model
                };

                if (!backBox.GestureRecognizers.Contains(_tapGestureRecognizer))
                    backBox.GestureRecognizers.Add(_tapGestureRecognizer);
                backBox.BindingContext = item;
                // Placement uses the same cell by Index, with backBox added last so it sits on
                // top.
                ItemsPanel.Children.Add(contal, model.Index, 0);
                ItemsPanel.Children.Add(backBox, model.Index, 0);


            }
        }
        /// <summary>
        /// The equality check skips the change notification when the same grid is assigned again.
        /// </summary>
        public Grid ItemsPanel
        {
            get
            {
                return itemsPanel;
            }
            set
            {
                if (object.Equals(itemsPanel, value))
                    return;
                itemsPanel = value;
                OnPropertyChanged();
            }
        }
        private Grid itemsPanel;
        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        /// <summary>
        /// Builds a single 45-unit row split into four equal star columns, into which tabs are
        /// placed by their model's Index.
        /// </summary>
        public FilterControl()
        {
            itemsPanel = new Grid { ColumnSpacing = 1, RowSpacing = 0 };
            Content = ItemsPanel;
            _tapGestureRecognizer = new TapGestureRecognizer();
            _tapGestureRecognizer.Tapped += OnTapped;
            BackgroundColor = Color.FromHex("#eeeeee");
            itemsPanel.ColumnSpacing = 1;
            itemsPanel.RowSpacing = 0;
            for (int i = 0; i < 4; i++)
            {
                itemsPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            itemsPanel.RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition{ Height=45},
        };
        }

        /// <summary>
        /// sender is the BoxView that was tapped, because the shared recognizer is attached to
        /// every overlay, and its BindingContext is that tab's model. The event passes null as the
        /// group and the model as the item. The item is null if the context is not a
        /// PivotItemModel.
        /// </summary>
        void OnTapped(object sender, EventArgs e)
        {
            var tappedEntry = (BindableObject)sender;
             
            var model = tappedEntry.BindingContext as PivotItemModel;
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, model));
        }
    }
}
