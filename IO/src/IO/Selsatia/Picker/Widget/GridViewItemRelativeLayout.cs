/*
 * Wraps the Java layout io/selsatia/picker/widget/GridViewItemRelativeLayout so that C# can create
 * it, subclass it and override its two virtual methods. Each constructor makes a matching Java
 * object and attaches it to this wrapper, choosing the subclass's own Java type when the C# object
 * is a subclass. When Java calls setImageView or setItem on a C# subclass, the call reaches C#
 * through the n_ callbacks, whose delegates the handler getters build once. The callbacks find the
 * managed wrapper and call the virtual method, so a C# override runs. The virtual methods call the
 * Java implementation, nonvirtually when a subclass is involved.
 */
namespace IO.Selsatia.Picker.Widget
{
    using System;
    using Android.Content;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using IO.Selsatia.Picker.Control;
    using IO.Selsatia.Picker.Misc;
    using IO.Selsatia.Picker.Model;

    /// <summary>
    /// Inflate a normal GridView item
    /// </summary>
    [Register("io/selsatia/picker/widget/GridViewItemRelativeLayout", DoNotGenerateAcw = true)]
    public class GridViewItemRelativeLayout : RelativeLayout
    {
        /// <summary>
        /// Static caches for the class reference, one method ID per constructor and method, and the
        /// callback delegates; each stays zero or null until its first use.
        /// </summary>
        internal static IntPtr java_class_handle;
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
        private static IntPtr id_ctor_Landroid_content_Context_;
        private static Delegate cb_setImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_;
        private static IntPtr id_setImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_;
        private static Delegate cb_setItem_Lio_selsatia_picker_model_Picture_;
        private static IntPtr id_setItem_Lio_selsatia_picker_model_Picture_;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("io/selsatia/picker/widget/GridViewItemRelativeLayout", ref java_class_handle); }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(GridViewItemRelativeLayout); }
        }

        /// <summary>
        /// Used when a Java object already exists, to wrap it without creating another one.
        /// </summary>
        protected GridViewItemRelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public GridViewItemRelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A Handle that is already set means a Java object is attached to this wrapper, so the
            // constructor stops instead of creating a second one.
            if (Handle != IntPtr.Zero)
                return;
            const string signature = "(Landroid/content/Context;Landroid/util/AttributeSet;I)V";
            JValue[] args = { new JValue(context), new JValue(attrs), new JValue(defStyleAttr) };
            // A C# subclass has its own Java type, so the instance is created from GetType() by
            // signature; using this class's constructor ID would make a plain base Java object
            // whose calls never reach the subclass overrides.
            if (GetType() != typeof(GridViewItemRelativeLayout))
            {
                // The order matters: StartCreateInstance allocates the Java object, SetHandle
                // attaches it here, and only then does FinishCreateInstance run the Java
                // constructor, so callbacks made during construction already find this wrapper.
                SetHandle(JNIEnv.StartCreateInstance(GetType(), signature, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, signature, args);
                return;
            }
            // For the exact type, the constructor ID is looked up once and cached, then used for
            // both creation steps.
            if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I == IntPtr.Zero)
                id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I = JNIEnv.GetMethodID(class_ref, "<init>", signature);
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, args);
        }

        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public GridViewItemRelativeLayout(Context context, IAttributeSet attrs) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;
            // Same steps as the three-argument constructor, with a Context and AttributeSet
            // signature.
            const string signature = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
            JValue[] args = { new JValue(context), new JValue(attrs) };
            if (GetType() != typeof(GridViewItemRelativeLayout))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), signature, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, signature, args);
                return;
            }
            if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ == IntPtr.Zero)
                id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ = JNIEnv.GetMethodID(class_ref, "<init>", signature);
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, args);
        }

        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public GridViewItemRelativeLayout(Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;
            // Same steps again, with only the Context.
            const string signature = "(Landroid/content/Context;)V";
            JValue[] args = { new JValue(context) };
            if (GetType() != typeof(GridViewItemRelativeLayout))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), signature, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, signature, args);
                return;
            }
            if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
                id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID(class_ref, "<init>", signature);
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_, args);
        }

        /// <summary>
        /// Returns the delegate that the runtime binds to the Java native method named in the
        /// Register attribute below; it is built once, and the static field keeps it reachable for
        /// as long as Java may call it.
        /// </summary>
        private static Delegate GetSetImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_Handler()
        {
            // JNINativeWrapper.CreateDelegate wraps the callback so that managed exceptions are
            // handled at the JNI boundary instead of escaping into Java.
            if (cb_setImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_ == null)
                cb_setImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_SetImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_));
            return cb_setImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_;
        }

        /// <summary>
        /// Entry point from Java: maps each raw reference to its managed wrapper without taking
        /// ownership, because those references belong to the JNI call, then calls the virtual
        /// method so a C# override runs.
        /// </summary>
        private static void n_SetImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_(IntPtr jnienv, IntPtr nativeThis, IntPtr nativeImageView, IntPtr nativeCheckView, IntPtr nativeSelection)
        {
            var layout = GetObject<GridViewItemRelativeLayout>(jnienv, nativeThis, JniHandleOwnership.DoNotTransfer);
            var imageView = GetObject<ImageView>(nativeImageView, JniHandleOwnership.DoNotTransfer);
            var checkView = GetObject<ImageView>(nativeCheckView, JniHandleOwnership.DoNotTransfer);
            var selection = GetObject<SelectedUriCollection>(nativeSelection, JniHandleOwnership.DoNotTransfer);
            layout.SetImageView(imageView, checkView, selection);
        }

        [Register("setImageView", "(Landroid/widget/ImageView;Landroid/widget/ImageView;Lio/selsatia/picker/control/SelectedUriCollection;)V", "GetSetImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_Handler")]
        public virtual void SetImageView(ImageView imageView, ImageView checkView, SelectedUriCollection selection)
        {
            const string signature = "(Landroid/widget/ImageView;Landroid/widget/ImageView;Lio/selsatia/picker/control/SelectedUriCollection;)V";
            // The cached ID serves only the exact-type path; the subclass path below looks up its
            // ID on ThresholdClass on every call.
            if (id_setImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_ == IntPtr.Zero)
                id_setImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_ = JNIEnv.GetMethodID(class_ref, "setImageView", signature);
            JValue[] args = { new JValue(imageView), new JValue(checkView), new JValue(selection) };
            // For the exact type, a normal JNI call dispatches as Java would. For a subclass, the
            // call is nonvirtual on this Java class, so an override that calls base.SetImageView
            // reaches the Java code instead of looping back into itself.
            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_setImageView_Landroid_widget_ImageView_Landroid_widget_ImageView_Lio_selsatia_picker_control_SelectedUriCollection_, args);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setImageView", signature), args);
        }

        /// <summary>
        /// Same one-time delegate creation as for setImageView, here for setItem with its single
        /// Picture argument.
        /// </summary>
        private static Delegate GetSetItem_Lio_selsatia_picker_model_Picture_Handler()
        {
            if (cb_setItem_Lio_selsatia_picker_model_Picture_ == null)
                cb_setItem_Lio_selsatia_picker_model_Picture_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetItem_Lio_selsatia_picker_model_Picture_));
            return cb_setItem_Lio_selsatia_picker_model_Picture_;
        }

        /// <summary>
        /// Resolves this layout and the Picture without taking ownership, then dispatches through
        /// the virtual SetItem.
        /// </summary>
        private static void n_SetItem_Lio_selsatia_picker_model_Picture_(IntPtr jnienv, IntPtr nativeThis, IntPtr nativePicture)
        {
            var layout = GetObject<GridViewItemRelativeLayout>(jnienv, nativeThis, JniHandleOwnership.DoNotTransfer);
            var picture = GetObject<Picture>(nativePicture, JniHandleOwnership.DoNotTransfer);
            layout.SetItem(picture);
        }

        [Register("setItem", "(Lio/selsatia/picker/model/Picture;)V", "GetSetItem_Lio_selsatia_picker_model_Picture_Handler")]
        public virtual void SetItem(Picture picture)
        {
            const string signature = "(Lio/selsatia/picker/model/Picture;)V";
            if (id_setItem_Lio_selsatia_picker_model_Picture_ == IntPtr.Zero)
                id_setItem_Lio_selsatia_picker_model_Picture_ = JNIEnv.GetMethodID(class_ref, "setItem", signature);
            JValue[] args = { new JValue(picture) };
            // Same split as SetImageView: a normal call for the exact type, and a nonvirtual call
            // to the Java setItem for a subclass, so base.SetItem does not recurse.
            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_setItem_Lio_selsatia_picker_model_Picture_, args);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setItem", signature), args);
        }
    }
}
