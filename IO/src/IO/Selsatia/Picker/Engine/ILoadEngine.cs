/*
 * Binds the Java interface io/selsatia/picker/engine/LoadEngine to C#, so an implementation must
 * also be parcelable. Each Register attribute pairs a method with its Java name, its JNI signature
 * and a handler on ILoadEngineInvoker.
 */
#pragma warning disable 1591

namespace IO.Selsatia.Picker.Engine
{
	/// <java-name>
	/// io/selsatia/picker/engine/LoadEngine
	/// </java-name>
	[global::Android.Runtime.Register ("io/selsatia/picker/engine/LoadEngine", "", "IO.Selsatia.Picker.Engine.ILoadEngineInvoker")]
	public interface ILoadEngine : global::Android.OS.IParcelable
	{

		/// <summary>
		/// The JNI signature means it takes one ImageView and returns void.
		/// </summary>
		[global::Android.Runtime.Register ("displayCameraItem", "(Landroid/widget/ImageView;)V", "GetDisplayCameraItem_Landroid_widget_ImageView_Handler:IO.Selsatia.Picker.Engine.ILoadEngineInvoker, PicturePickerBinding")]
		void DisplayCameraItem (global::Android.Widget.ImageView p0);

		/// <summary>
		/// The Java signature takes a String, then an ImageView.
		/// </summary>
		[global::Android.Runtime.Register ("displayImage", "(Ljava/lang/String;Landroid/widget/ImageView;)V", "GetDisplayImage_Ljava_lang_String_Landroid_widget_ImageView_Handler:IO.Selsatia.Picker.Engine.ILoadEngineInvoker, PicturePickerBinding")]
		void DisplayImage (string p0, global::Android.Widget.ImageView p1);

		/// <summary>
		/// Matches Java "scrolling", which takes a GridView and returns void.
		/// </summary>
		[global::Android.Runtime.Register ("scrolling", "(Landroid/widget/GridView;)V", "GetScrolling_Landroid_widget_GridView_Handler:IO.Selsatia.Picker.Engine.ILoadEngineInvoker, PicturePickerBinding")]
		void Scrolling (global::Android.Widget.GridView p0);

	}
}
#pragma warning restore 1591
