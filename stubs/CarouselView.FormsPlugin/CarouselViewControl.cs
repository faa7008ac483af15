// Stand-in for CarouselView.FormsPlugin (not served by any registry): written from the app's calls. A view holding the items; PositionSelected is raised
// as its renderer raises it: once when the carousel is first shown with items (after the work that gave them), and on each change of
// Position while it has items.
using System;
using System.Collections;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    /// <summary>
    /// Only Horizontal is declared in this stub; the plugin's CarouselViewOrientation also has
    /// Vertical.
    /// </summary>
    public enum CarouselViewOrientation
    {
        Horizontal,
    }

    /// <summary>
    /// Only Circle is declared in this stub; the plugin's IndicatorsShape also has Square.
    /// </summary>
    public enum IndicatorsShape
    {
        Circle,
    }

    public static class IEnumerableExtensions
    {
        public static int GetCount(this IEnumerable source)
        {
            if (source == null)
                return 0;
            if (source is ICollection collection)
                return collection.Count;
            var count = 0;
            foreach (var item in source)
                count++;
            return count;
        }
    }

    public class CarouselViewControl : View
    {
        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((CarouselViewControl)bindable).SendPositionSelected());

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl),
                propertyChanged: (bindable, oldValue, newValue) => ((CarouselViewControl)bindable).FirstShown());

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl));

        public static readonly BindableProperty OrientationProperty =
            BindableProperty.Create(nameof(Orientation), typeof(CarouselViewOrientation), typeof(CarouselViewControl), CarouselViewOrientation.Horizontal);

        public static readonly BindableProperty InterPageSpacingProperty =
            BindableProperty.Create(nameof(InterPageSpacing), typeof(int), typeof(CarouselViewControl), 0);

        public static readonly BindableProperty ShowIndicatorsProperty =
            BindableProperty.Create(nameof(ShowIndicators), typeof(bool), typeof(CarouselViewControl), false);

        public static readonly BindableProperty IndicatorsTintColorProperty =
            BindableProperty.Create(nameof(IndicatorsTintColor), typeof(Color), typeof(CarouselViewControl), Color.Silver);

        public static readonly BindableProperty CurrentPageIndicatorTintColorProperty =
            BindableProperty.Create(nameof(CurrentPageIndicatorTintColor), typeof(Color), typeof(CarouselViewControl), Color.Gray);

        public static readonly BindableProperty IndicatorsShapeProperty =
            BindableProperty.Create(nameof(IndicatorsShape), typeof(IndicatorsShape), typeof(CarouselViewControl), IndicatorsShape.Circle);

        public static readonly BindableProperty AnimateTransitionProperty =
            BindableProperty.Create(nameof(AnimateTransition), typeof(bool), typeof(CarouselViewControl), true);

        public static readonly BindableProperty IsSwipingEnabledProperty =
            BindableProperty.Create(nameof(IsSwipingEnabled), typeof(bool), typeof(CarouselViewControl), true);

        /// <summary>Raised with the position when the carousel is first shown with items, and whenever Position changes while it has items.</summary>
        public EventHandler<int> PositionSelected;

        bool _shown;

        /// <summary>The first items: the renderer shows them on its next layout pass and raises PositionSelected.</summary>
        void FirstShown()
        {
            if (_shown || ItemsSource.GetCount() == 0)
                return;
            _shown = true;
            Device.BeginInvokeOnMainThread(SendPositionSelected);
        }

        void SendPositionSelected()
        {
            if (ItemsSource.GetCount() > 0)
                PositionSelected?.Invoke(this, Position);
        }

        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public CarouselViewOrientation Orientation
        {
            get => (CarouselViewOrientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public int InterPageSpacing
        {
            get => (int)GetValue(InterPageSpacingProperty);
            set => SetValue(InterPageSpacingProperty, value);
        }

        public bool ShowIndicators
        {
            get => (bool)GetValue(ShowIndicatorsProperty);
            set => SetValue(ShowIndicatorsProperty, value);
        }

        public Color IndicatorsTintColor
        {
            get => (Color)GetValue(IndicatorsTintColorProperty);
            set => SetValue(IndicatorsTintColorProperty, value);
        }

        public Color CurrentPageIndicatorTintColor
        {
            get => (Color)GetValue(CurrentPageIndicatorTintColorProperty);
            set => SetValue(CurrentPageIndicatorTintColorProperty, value);
        }

        public IndicatorsShape IndicatorsShape
        {
            get => (IndicatorsShape)GetValue(IndicatorsShapeProperty);
            set => SetValue(IndicatorsShapeProperty, value);
        }

        public bool AnimateTransition
        {
            get => (bool)GetValue(AnimateTransitionProperty);
            set => SetValue(AnimateTransitionProperty, value);
        }

        public bool IsSwipingEnabled
        {
            get => (bool)GetValue(IsSwipingEnabledProperty);
            set => SetValue(IsSwipingEnabledProperty, value);
        }
    }
}
