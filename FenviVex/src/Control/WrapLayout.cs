using System;
using Xamarin.Forms;

namespace FenviVex.Control
{
    /// <summary>
    /// 自动换行布局: children are placed in a row (Horizontal) or column (Vertical) and wrap to the
    /// next row/column when the available width/height is used up. Spacing separates both the
    /// children and the rows/columns. Rows (Horizontal) are the default, as AllImageControl
    /// relies on for its thumbnails.
    /// </summary>
    public class WrapLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty =
            BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(WrapLayout), StackOrientation.Horizontal,
                propertyChanged: (bindable, oldValue, newValue) => ((WrapLayout)bindable).InvalidateLayout());

        public static readonly BindableProperty SpacingProperty =
            BindableProperty.Create(nameof(Spacing), typeof(double), typeof(WrapLayout), 6d,
                propertyChanged: (bindable, oldValue, newValue) => ((WrapLayout)bindable).InvalidateLayout());

        public StackOrientation Orientation
        {
            get { return (StackOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public double Spacing
        {
            get { return (double)GetValue(SpacingProperty); }
            set { SetValue(SpacingProperty, value); }
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var size = Arrange(widthConstraint, heightConstraint, false, 0, 0);
            return new SizeRequest(size);
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            Arrange(width, height, true, x, y);
        }

        /// <summary>
        /// Walks the visible children, wrapping on the constraint of the main axis; when place is true
        /// the children are laid out at their places. Returns the space used.
        /// </summary>
        Size Arrange(double width, double height, bool place, double x, double y)
        {
            var horizontal = Orientation == StackOrientation.Horizontal;
            var mainLimit = horizontal ? width : height;
            double main = 0, cross = 0, lineCross = 0, maxMain = 0;
            var first = true;
            foreach (var child in Children)
            {
                if (!child.IsVisible)
                    continue;
                var request = child.Measure(width, height, MeasureFlags.IncludeMargins).Request;
                var childMain = horizontal ? request.Width : request.Height;
                var childCross = horizontal ? request.Height : request.Width;
                if (!first && main + Spacing + childMain > mainLimit)
                {
                    // wrap to the next row / column
                    cross += lineCross + Spacing;
                    main = 0;
                    lineCross = 0;
                    first = true;
                }
                var start = first ? main : main + Spacing;
                if (place)
                {
                    var bounds = horizontal
                        ? new Rectangle(x + start, y + cross, request.Width, request.Height)
                        : new Rectangle(x + cross, y + start, request.Width, request.Height);
                    LayoutChildIntoBoundingRegion(child, bounds);
                }
                main = start + childMain;
                lineCross = Math.Max(lineCross, childCross);
                maxMain = Math.Max(maxMain, main);
                first = false;
            }
            var usedCross = cross + lineCross;
            return horizontal ? new Size(maxMain, usedCross) : new Size(usedCross, maxMain);
        }
    }
}
