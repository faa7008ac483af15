using Xamarin.Forms;

namespace FenviVex.Control
{
    /// <summary>
    /// 选择器 (the Android CustomerPickerRenderer reads its FontSize).
    /// </summary>
    public class CustomPicker : Picker
    {
        /// <summary>
        /// 文字对齐方式, kept in Picker.HorizontalTextAlignment.
        /// </summary>
        public TextAlignment TextAlignment
        {
            get { return HorizontalTextAlignment; }
            set { HorizontalTextAlignment = value; }
        }
    }
}
