/*
 * Two Grid-based tab strips show one column per PivotItemModel from a bound collection. Each
 * column is a label stacked over a 1-unit underline, and the selected item is painted orange.
 * Assigning ItemsSource rebuilds every column and then subscribes to the collection's change
 * events. A tap on an initially built column recolors all columns and runs SelectedCommand, while
 * columns added later through CollectionChanged take their colors from model bindings and raise
 * ItemTapped through one shared recognizer. The two classes share their logic and differ only in
 * sizing: HistoryCateGoryControl fixes its own width and each tab's width and margin, and
 * CategoryControl sizes from content.
 */
using System;
using System.Collections;
using FenviVex.Models;
using Xamarin.Forms;

namespace FenviVex.Control
{
    /// <summary>
    /// Lays the bound items out as equal star-width columns in a single Auto-height row of fixed
    /// 378 width; columns come from OnItemsSourceChanged and, for later additions, from
    /// OnCollectionChanged.
    /// </summary>
    public class HistoryCateGoryControl : Grid
    {
        /// <summary>
        /// Each assignment runs OnItemsSourceChanged, which rebuilds the grid from scratch; items
        /// must be PivotItemModel because Title and Index are read from the cast result without a
        /// null check.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(HistoryCateGoryControl), null, BindingMode.OneWay,
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty SelectCommandProperty = BindableProperty.Create<HistoryCateGoryControl, System.Windows.Input.ICommand>(x => x.SelectedCommand, null);
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public System.Windows.Input.ICommand SelectedCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(SelectCommandProperty); }
            set
            {
                // Equal assignments return early, so PropertyChanged is raised under the name
                // SelectedCommand only when the command really changes.
                if (object.Equals(SelectedCommand, value))
                    return;

                SetValue(SelectCommandProperty, value);
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// One recognizer shared by every column created in OnCollectionChanged; OnTapped tells the
        /// columns apart by the tapped view's BindingContext.
        /// </summary>
        private TapGestureRecognizer _tapGestureRecognizer;
        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HistoryCateGoryControl;

            try
            {
                var oldvalue = oldValue as System.Collections.Specialized.INotifyCollectionChanged;

                if (oldvalue != null)
                {
                    // Detaching from the previous collection stops its later changes from adding
                    // or removing children in this grid.
                    oldvalue.CollectionChanged -= control.OnCollectionChanged;
                }

                // Clearing children and column definitions first keeps one column per item; a
                // 4-item source ends up with four 1* columns, each a quarter of the width.
                control.Children.Clear();
                control.ColumnDefinitions.Clear();

                // A null source leaves the grid empty and returns before the subscription step at
                // the end, so nothing is listened to.
                if (newValue == null)
                {
                    return;
                }
                foreach (var item in (IEnumerable)newValue)
                {
                    control.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    var model = item as PivotItemModel;

                    // Index 0 starts as the selected tab with an orange label and orange line;
                    // every other item starts with #333333 text and a white line.
                    var label = CreateLabel(model.Title, model.Index == 0 ? Color.FromHex("#ffa509") : Color.FromHex("#333333"));
                    var boxView = CreateLine(model.Index == 0 ? Color.FromHex("#ffa509") : Color.White);

                    StackLayout layout = CreateLayout(label, boxView);

                    // Each item gets its own recognizer carrying the model as CommandParameter,
                    // which arrives in the handler as TappedEventArgs.Parameter.
                    var but = new TapGestureRecognizer();
                    but.CommandParameter = model;

                    but.Tapped += (s, e) =>
                    {
                        var args = e as TappedEventArgs;
                        var pvm = args.Parameter as PivotItemModel;
                        // Recolors by position: child i is treated as the item whose Index equals
                        // i, so child order must match Index order. Tapping Index 2 of four items
                        // paints child 2 orange and resets children 0, 1 and 3 to #333333 text
                        // with a transparent line.
                        for (int i = 0; i < control.Children.Count; i++)
                        {
                            if (i == pvm.Index)
                            {
                                // Every child is a StackLayout from CreateLayout, so Children[0]
                                // is the label and Children[1] the underline.
                                var a = control.Children[i] as StackLayout;

                                (a.Children[0] as Label).TextColor = Color.FromHex("#ffa509");
                                (a.Children[1] as BoxView).BackgroundColor = Color.FromHex("#ffa509");
                            }
                            else
                            {
                                var a = control.Children[i] as StackLayout;

                                (a.Children[0] as Label).TextColor = Color.FromHex("#333333");
                                (a.Children[1] as BoxView).BackgroundColor = Color.Transparent;
                            }
                        }
                        // CanExecute is asked with null, while Execute receives the item this
                        // recognizer was created for.
                        if (control.SelectedCommand != null && control.SelectedCommand.CanExecute(null))
                        {
                            control.SelectedCommand.Execute(model);
                        }
                    };

                    layout.GestureRecognizers.Add(but);

                    // The column comes from model.Index, not enumeration order, so Index values
                    // need to run 0..n-1 to land in the columns created above.
                    control.Children.Add(layout, model.Index, 0);
                }
            }
            catch (Exception e)
            {

            }

            // Subscribing after the rebuild, including after an exception caught above, lets later
            // adds, removes and resets update the grid without a full rebuild.
            var newvalue = newValue as System.Collections.Specialized.INotifyCollectionChanged;

            if (newvalue != null)
            {
                newvalue.CollectionChanged += control.OnCollectionChanged;
            }
        }
        /// <summary>
        /// Raised by OnTapped, which is wired only to columns built in OnCollectionChanged.
        /// </summary>
        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Reset removes the children only; the column definitions built earlier stay in place.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                Children.Clear();
            }

            if (e.OldItems != null)
            {
                // Removes a single child at OldStartingIndex, whatever the count of OldItems, then
                // lays the grid out again.
                Children.RemoveAt(e.OldStartingIndex);
                UpdateChildrenLayout();
                InvalidateLayout();
            }

            if (e.NewItems == null)
            {
                return;
            }

            foreach (var newItem in e.NewItems)
            {
                var model = newItem as PivotItemModel;

                var label = CreateLabel(model.Title, model.Index == 0 ? Color.FromHex("#ffa509") : Color.FromHex("#333333"));
                label.BindingContext = model;

                // Unlike the initial build, added items follow the model's SelectedColor and
                // SelectedBackColor, so their highlight is driven from the model instead of direct
                // recoloring.
                label.SetBinding<PivotItemModel>(Label.TextColorProperty, m => m.SelectedColor);

                var boxView = new BoxView
                {
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.End,
                };

                // The underline has no BindingContext of its own; it inherits the model once
                // layout.BindingContext is set below.
                boxView.SetBinding<PivotItemModel>(VisualElement.BackgroundColorProperty, m => m.SelectedBackColor);


                var layout = CreateLayout(label, boxView);

                // A fresh StackLayout has no recognizers, so this check passes and the shared
                // recognizer is attached.
                if (!layout.GestureRecognizers.Contains(_tapGestureRecognizer))
                {
                    layout.GestureRecognizers.Add(_tapGestureRecognizer);
                }
                // OnTapped reads this BindingContext to find which item was tapped.
                layout.BindingContext = model;

                Children.Add(layout, model.Index, 0);
            }

            UpdateChildrenLayout();
            InvalidateLayout();
        }

        /// <summary>
        /// The fixed 54 width and 2-unit bottom margin give every tab the same footprint inside its
        /// star column.
        /// </summary>
        public static StackLayout CreateLayout(Label label, BoxView line)
        {
            var layout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 54,
                Margin = new Thickness(0, 0, 0, 2),
                Children = { label, line }
            };

            return layout;
        }

        public static Label CreateLabel(string text, Color color)
        {
            var label = new Label()
            {
                Margin = new Thickness(10, 10, 10, 10),
                TextColor = color,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = text,
                FontSize = 14
            };
            return label;
        }

        /// <summary>
        /// A 1-unit bar pinned to the bottom of the stack, serving as the selection underline.
        /// </summary>
        public static BoxView CreateLine(Color color)
        {
            return new BoxView
            {
                BackgroundColor = color,
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
            };
        }
        /// <summary>
        /// The shared recognizer is created here so OnCollectionChanged can attach it to every
        /// added column, with OnTapped as its single handler.
        /// </summary>
        public HistoryCateGoryControl()
        {
            this.WidthRequest = 378;
            ColumnSpacing = 0;

            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition{Height=GridLength.Auto}
            };

            _tapGestureRecognizer = new TapGestureRecognizer();
            _tapGestureRecognizer.Tapped += OnTapped;
        }

        void OnTapped(object sender, EventArgs e)
        {
            // The sender is the StackLayout the shared recognizer sits on; its item goes out as
            // ItemTappedEventArgs.Item with a null group.
            var view = (BindableObject)sender;
            var item = view.BindingContext as PivotItemModel;

            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item));
        }
    }
    /// <summary>
    /// Same column-per-item strip and logic as HistoryCateGoryControl, without a fixed width, so it
    /// spans whatever width its parent gives.
    /// </summary>
    public class CategoryControl : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(CategoryControl), null, BindingMode.OneWay,
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty SelectCommandProperty = BindableProperty.Create<CategoryControl, System.Windows.Input.ICommand>(x => x.SelectedCommand, null);
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public System.Windows.Input.ICommand SelectedCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(SelectCommandProperty); }
            set
            {
                if (object.Equals(SelectedCommand, value))
                    return;

                SetValue(SelectCommandProperty, value);
                OnPropertyChanged();
            }
        }
        private TapGestureRecognizer _tapGestureRecognizer;
        /// <summary>
        /// Same rebuild sequence as the other control: detach the old collection, clear, add one
        /// star column per item at its Index, then subscribe to the new collection.
        /// </summary>
        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as CategoryControl;

            try
            {
                var oldvalue = oldValue as System.Collections.Specialized.INotifyCollectionChanged;

                if (oldvalue != null)
                {
                    oldvalue.CollectionChanged -= control.OnCollectionChanged;
                }

                control.Children.Clear();
                control.ColumnDefinitions.Clear();

                if (newValue == null)
                {
                    return;
                }
                foreach (var item in (IEnumerable)newValue)
                {
                    control.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    var model = item as PivotItemModel;

                    var label = CreateLabel(model.Title, model.Index == 0 ? Color.FromHex("#ffa509") : Color.FromHex("#333333"));
                    var boxView = CreateLine(model.Index == 0 ? Color.FromHex("#ffa509") : Color.White);

                    StackLayout layout = CreateLayout(label, boxView);

                    var but = new TapGestureRecognizer();
                    but.CommandParameter = model;

                    but.Tapped += (s, e) =>
                    {
                        var args = e as TappedEventArgs;
                        var pvm = args.Parameter as PivotItemModel;
                        // Child i turns orange when i equals the tapped item's Index; all other
                        // children get #333333 text and a transparent underline.
                        for (int i = 0; i < control.Children.Count; i++)
                        {
                            if (i == pvm.Index)
                            {
                                var a = control.Children[i] as StackLayout;

                                (a.Children[0] as Label).TextColor = Color.FromHex("#ffa509");
                                (a.Children[1] as BoxView).BackgroundColor = Color.FromHex("#ffa509");
                            }
                            else
                            {
                                var a = control.Children[i] as StackLayout;

                                (a.Children[0] as Label).TextColor = Color.FromHex("#333333");
                                (a.Children[1] as BoxView).BackgroundColor = Color.Transparent;
                            }
                        }
                        if (control.SelectedCommand != null && control.SelectedCommand.CanExecute(null))
                        {
                            control.SelectedCommand.Execute(model);
                        }
                    };

                    layout.GestureRecognizers.Add(but);

                    // Placement by Index again assumes indexes 0..n-1 matching the columns just
                    // added.
                    control.Children.Add(layout, model.Index, 0);
                }
            }
            catch (Exception e)
            {

            }

            var newvalue = newValue as System.Collections.Specialized.INotifyCollectionChanged;

            if (newvalue != null)
            {
                newvalue.CollectionChanged += control.OnCollectionChanged;
            }
        }
        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        /// <summary>
        /// Reset clears children, a removal drops one child at OldStartingIndex, and each new item
        /// gets bound colors plus the shared recognizer.
        /// </summary>
        void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                Children.Clear();
            }

            if (e.OldItems != null)
            {
                Children.RemoveAt(e.OldStartingIndex);
                UpdateChildrenLayout();
                InvalidateLayout();
            }

            if (e.NewItems == null)
            {
                return;
            }

            foreach (var newItem in e.NewItems)
            {
                var model = newItem as PivotItemModel;

                var label = CreateLabel(model.Title, model.Index == 0 ? Color.FromHex("#ffa509") : Color.FromHex("#333333"));
                label.BindingContext = model;

                label.SetBinding<PivotItemModel>(Label.TextColorProperty, m => m.SelectedColor);

                var boxView = new BoxView
                {
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.End,
                };

                // The line's BindingContext comes by inheritance from the layout once its
                // BindingContext is set below.
                boxView.SetBinding<PivotItemModel>(VisualElement.BackgroundColorProperty, m => m.SelectedBackColor);

                
                var layout = CreateLayout(label, boxView);

                if(!layout.GestureRecognizers.Contains(_tapGestureRecognizer))
                {
                    layout.GestureRecognizers.Add(_tapGestureRecognizer);
                }
               layout.BindingContext = model;

                Children.Add(layout, model.Index, 0);
            }

            UpdateChildrenLayout();
            InvalidateLayout();
        }

        /// <summary>
        /// No width, margin or expand options here, so each tab sizes to its label within its star
        /// column.
        /// </summary>
        public static StackLayout CreateLayout(Label label, BoxView line)
        {
            var layout = new StackLayout
            {
                Children = { label, line }
            };

            return layout;
        }

        public static Label CreateLabel(string text, Color color)
        {
            // Margin 10 converts to a uniform Thickness of 10 on every side, the same spacing the
            // other control spells out.
            var label = new Label()
            {
                Margin = 10,
                TextColor = color,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = text,
                FontSize = 14
            };
            return label;
        }

        public static BoxView CreateLine(Color color)
        {
            return new BoxView
            {
                BackgroundColor = color,
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
            };
        }
        /// <summary>
        /// No WidthRequest here, unlike the other constructor; the single Auto row and zero column
        /// spacing are the same.
        /// </summary>
        public CategoryControl()
        {
            ColumnSpacing = 0;

            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition{Height=GridLength.Auto}
            };

            _tapGestureRecognizer = new TapGestureRecognizer();
            _tapGestureRecognizer.Tapped += OnTapped;
        }

        /// <summary>
        /// Only views carrying the shared recognizer reach this handler, and their BindingContext
        /// is the PivotItemModel passed on in ItemTapped.
        /// </summary>
        void OnTapped(object sender, EventArgs e)
        {
            var view = (BindableObject)sender;
            var item = view.BindingContext as PivotItemModel;

            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item));
        }
    }
}
