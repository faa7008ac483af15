// Stand-in for AsNum.XFControls (not served by any registry): written from the app's calls. A ContentView with a rounded outline.
using Xamarin.Forms;

namespace AsNum.XFControls
{
    /// <summary>
    /// Nothing here reads CornerRadius, IsClippedToBorder, Stroke or StrokeThickness, so this stub
    /// draws no outline and clips nothing, unlike the library's Border.
    /// </summary>
    public class Border : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(Border), default(CornerRadius));

        public static readonly BindableProperty IsClippedToBorderProperty =
            BindableProperty.Create(nameof(IsClippedToBorder), typeof(bool), typeof(Border), false);

        public static readonly BindableProperty StrokeProperty =
            BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(Border), Color.Default);

        public static readonly BindableProperty StrokeThicknessProperty =
            BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(Border), 0d);

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public bool IsClippedToBorder
        {
            get => (bool)GetValue(IsClippedToBorderProperty);
            set => SetValue(IsClippedToBorderProperty, value);
        }

        public Color Stroke
        {
            get => (Color)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }
    }
}
