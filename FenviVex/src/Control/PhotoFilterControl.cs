/*
 * Renders a bound collection as a one-row strip of equal-width tabs, each a thin line above a
 * label bound to the item's Title, SelectedColor and SelectedBackColor. Replacing ItemsSource
 * unhooks the old collection's change events, rebuilds every column, then hooks the new collection
 * so OnCollectionChanged can add or remove columns in place. A single TapGestureRecognizer made in
 * the constructor is attached to every tab, and its handler raises ItemTapped with the tapped
 * tab's item.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class PhotoFilterControl : Xamarin.Forms.Grid
    {

        /// <summary>
        /// Any new value, including null, runs OnItemsSourceChanged, which throws away all current
        /// columns before building new ones.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
          BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(PhotoFilterControl), null, BindingMode.TwoWay, propertyChanged: OnItemsSourceChanged);

        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        /// <summary>
        /// The generic expression overload takes the property name from the SelectedCommand lambda,
        /// so the bindable key and the CLR property share one name.
        /// </summary>
        public static readonly BindableProperty SelectCommandProperty = BindableProperty.Create<PhotoFilterControl, ICommand>(p => p.SelectedCommand, default(ICommand), BindingMode.OneWay);

        /// <summary>
        /// Shared by all tabs; OnTapped tells them apart by the sender's BindingContext.
        /// </summary>
        private TapGestureRecognizer _tapGestureRecognizer;

        public ICommand SelectedCommand
        {
            get
            {
                return (ICommand)GetValue(SelectCommandProperty);
            }
            set
            {
                // Returning on an equal value avoids raising a second change notification for
                // nothing.
                if (Equals(SelectedCommand, value))
                    return;

                SetValue(SelectCommandProperty, value);
                OnPropertyChanged(nameof(SelectedCommand));
            }
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as PhotoFilterControl;
            var oldvalue = oldValue as INotifyCollectionChanged;
            if (oldvalue != null)
            {
                // Unsubscribing first keeps an old collection from still editing this grid after
                // it is swapped out.
                oldvalue.CollectionChanged -= control.OnCollectionChanged;
            }
            control.Children.Clear();
            control.ColumnDefinitions.Clear();
            try
            {
                // Returning inside the try skips the subscription below, so a null source leaves
                // an empty, unhooked grid.
                if (newValue == null)
                    return;

                foreach (var child in newValue as IEnumerable)
                {
                    control.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                    // An item that is not a PivotItemModel gives a null model, and model.Index
                    // then throws; the empty catch keeps the columns already built and the code
                    // after the catch still subscribes to the collection.
                    var model = child as Models.PivotItemModel;
                    var label = CreateLabel();
                    label.BindingContext = model;
                    label.SetBinding(Label.TextProperty, "Title");
                    label.SetBinding(Label.TextColorProperty, "SelectedColor");
                    var line = CreateLine();
                    line.BindingContext = model;
                    line.SetBinding(BoxView.BackgroundColorProperty, "SelectedBackColor");
                    var layout = CreateLayout(label, line);
                    layout.BindingContext = model;
                    layout.GestureRecognizers.Add(control._tapGestureRecognizer);
                    // Placement uses model.Index, not enumeration order, so items with Index 0, 1
                    // and 2 land in columns 0, 1 and 2 of row 0.
                    control.Children.Add(layout, model.Index, 0);
                }
            }
            catch (Exception)
            {
            }

            var newvalue = newValue as INotifyCollectionChanged;
            if (newvalue != null)
            {
                newvalue.CollectionChanged += control.OnCollectionChanged;
            }
        }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            if (e.OldItems != null)
            {
                // Removes the child at the removed item's position and drops the last column, so
                // the remaining star columns widen evenly.
                this.Children.RemoveAt(e.OldStartingIndex);
                this.ColumnDefinitions.RemoveAt(this.ColumnDefinitions.Count - 1);
                this.UpdateChildrenLayout();
                this.InvalidateLayout();
            }

            // Reset events carry no item lists, so the grid is emptied and nothing is rebuilt
            // here.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.Children.Clear();
                this.ColumnDefinitions.Clear();
                this.UpdateChildrenLayout();
                this.InvalidateLayout();
                return;
            }

            // A Replace event passes through the removal above and then adds its new items here.
            if (e.NewItems == null) return;

            foreach (var child in e.NewItems)
            {
                this.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                var model = child as Models.PivotItemModel;
                var label = CreateLabel();
                label.BindingContext = model;
                label.SetBinding(Label.TextProperty, "Title");
                label.SetBinding(Label.TextColorProperty, "SelectedColor");
                var line = CreateLine();
                line.BindingContext = model;
                line.SetBinding(BoxView.BackgroundColorProperty, "SelectedBackColor");
                var layout = CreateLayout(label, line);
                layout.BindingContext = model;
                layout.GestureRecognizers.Add(_tapGestureRecognizer);
                this.Children.Add(layout, model.Index, 0);
            }

            this.UpdateChildrenLayout();
            this.InvalidateLayout();
        }

        public static StackLayout CreateLayout(Label label, BoxView line)
        {
            // The line is listed before the label, so the 2-unit bar sits above the text in the
            // 58-unit tab.
            var layout = new StackLayout
            {
                HeightRequest = 58,
                Spacing = 0,
                Children = { line, label }
            };
            return layout;
        }

        public static Label CreateLabel()
        {
            // CenterAndExpand lets the label take the tab height left under the line and center
            // its text there.
            var label = new Label
            {
                Margin = new Thickness(0, 0, 0, 3),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center
            };
            return label;
        }

        public static BoxView CreateLine()
        {
            var line = new BoxView
            {
                HeightRequest = 2,
                VerticalOptions = LayoutOptions.End
            };
            return line;
        }

        public PhotoFilterControl()
        {
            // set Grid Properties
            this.ColumnSpacing = 0;
            // One Auto row, so the strip's height follows the tabs' requested 58.
            this.RowDefinitions = new RowDefinitionCollection()
            {
                new RowDefinition{Height = GridLength.Auto}
            };
            _tapGestureRecognizer = new TapGestureRecognizer();
            _tapGestureRecognizer.Tapped += OnTapped;
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // The sender is the tab's StackLayout, whose BindingContext is its item; the args get
            // a null group.
            BindableObject label = (BindableObject)sender;
            var model = label.BindingContext as Models.PivotItemModel;
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, model));
        }
    }
}
