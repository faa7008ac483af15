using Xamarin.Forms;

namespace FenviVex.Control
{
    /// <summary>
    /// 日期选择器, with a horizontal text alignment for the renderers.
    /// </summary>
    public class DatePaickerExtension : DatePicker
    {
        public static readonly BindableProperty HorizontalTextAlignmentProperty =
            BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(DatePaickerExtension), TextAlignment.Start);

        /// <summary>
        /// 文字水平对齐方式
        /// </summary>
        public TextAlignment HorizontalTextAlignment
        {
            get { return (TextAlignment)GetValue(HorizontalTextAlignmentProperty); }
            set { SetValue(HorizontalTextAlignmentProperty, value); }
        }
    }
}
