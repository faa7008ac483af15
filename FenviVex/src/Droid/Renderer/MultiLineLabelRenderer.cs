using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using FenviVex.Control;
using FenviVex.Droid.Renderer;

[assembly: ExportRenderer(typeof(MultiLineLabel), typeof(MultiLineLabelRenderer))]
namespace FenviVex.Droid.Renderer
{
    class MultiLineLabelRenderer : LabelRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;

            // A direct cast works because the export binds this renderer to MultiLineLabel. Lines
            // sets the native line count.
            MultiLineLabel label = (MultiLineLabel) this.Element;
            this.Control.SetLines(label.Lines);
        }
    }
}
