/*
 * Gives C# access to the Java class io/selsatia/picker/Picker through JNI. The constructor is
 * internal, so a caller gets an instance only from one of the four static From overloads. The
 * caller then chains the configuration methods, each of which returns a Picker wrapper built from
 * the Java return value, and ends with ForResult, which returns nothing. Every method looks up its
 * Java method ID on first use, keeps it in a static field for later calls, and passes its
 * arguments as a JValue array in the order of the JNI signature. Collection arguments are
 * converted into temporary Java collections, and their local references are released after the
 * call.
 */
namespace IO.Selsatia.Picker
{
    using System;
    using System.Collections.Generic;
    using Android.App;
    using Android.Runtime;
    using Android.Support.V4.App;
    using Java.Util;

    /// <summary>
    /// Ties this wrapper to the Java class name; DoNotGenerateAcw means no Java callable wrapper
    /// class is produced for it, so the wrapper only calls into the existing Java class.
    /// </summary>
    [Register("io/selsatia/picker/Picker", DoNotGenerateAcw = true)]
    public sealed class Picker : Java.Lang.Object
    {
        /// <summary>
        /// Cached JNI class reference, filled in by FindClass the first time class_ref is read;
        /// every method ID lookup and static call below shares it.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Method IDs, one per Java overload, start as IntPtr.Zero and are set on the first call of
        /// the matching method; Count(int) and Count(int, int) need separate fields because their
        /// signatures differ.
        /// </summary>
        private static IntPtr id_count_I;
        private static IntPtr id_count_II;
        private static IntPtr id_enableCamera_Z;
        private static IntPtr id_forResult_I;
        private static IntPtr id_from_Landroid_app_Activity_;
        private static IntPtr id_from_Landroid_app_Activity_Ljava_util_Set_;
        private static IntPtr id_from_Landroid_support_v4_app_Fragment_;
        private static IntPtr id_from_Landroid_support_v4_app_Fragment_Ljava_util_Set_;
        private static IntPtr id_quality_II;
        private static IntPtr id_resume_Ljava_util_List_;
        private static IntPtr id_setEngine_Lio_selsatia_picker_engine_LoadEngine_;
        private static IntPtr id_singleChoice;
        private static IntPtr id_startCamera_Z;

        internal static IntPtr class_ref
        {
            // Resolves the Java class by name, reusing java_class_handle once it has been filled.
            get { return JNIEnv.FindClass("io/selsatia/picker/Picker", ref java_class_handle); }
        }

        /// <summary>
        /// The Java.Lang.Object base uses these two overrides to know which Java class and managed
        /// type this wrapper stands for.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(Picker); }
        }

        /// <summary>
        /// Wraps an existing Java object; transfer tells the base whether this wrapper now owns the
        /// reference and must release it.
        /// </summary>
        internal Picker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register("count", "(I)Lio/selsatia/picker/Picker;", "")]
        public Picker Count(int count)
        {
            // A zero ID means the lookup has not run yet; after the first call the cached ID is
            // reused.
            if (id_count_I == IntPtr.Zero)
                id_count_I = JNIEnv.GetMethodID(class_ref, "count", "(I)Lio/selsatia/picker/Picker;");
            JValue[] args = { new JValue(count) };
            // TransferLocalRef hands the local reference returned by Java to the wrapper, which
            // releases it, so no local reference is left behind in the JNI frame.
            return GetObject<Picker>(JNIEnv.CallObjectMethod(Handle, id_count_I, args), JniHandleOwnership.TransferLocalRef);
        }

        [Register("count", "(II)Lio/selsatia/picker/Picker;", "")]
        public Picker Count(int minCount, int maxCount)
        {
            if (id_count_II == IntPtr.Zero)
                id_count_II = JNIEnv.GetMethodID(class_ref, "count", "(II)Lio/selsatia/picker/Picker;");
            // Both values go to Java as given, minCount first, as the (II) signature expects.
            JValue[] args = { new JValue(minCount), new JValue(maxCount) };
            return GetObject<Picker>(JNIEnv.CallObjectMethod(Handle, id_count_II, args), JniHandleOwnership.TransferLocalRef);
        }

        [Register("enableCamera", "(Z)Lio/selsatia/picker/Picker;", "")]
        public Picker EnableCamera(bool enable)
        {
            if (id_enableCamera_Z == IntPtr.Zero)
                id_enableCamera_Z = JNIEnv.GetMethodID(class_ref, "enableCamera", "(Z)Lio/selsatia/picker/Picker;");
            JValue[] args = { new JValue(enable) };
            return GetObject<Picker>(JNIEnv.CallObjectMethod(Handle, id_enableCamera_Z, args), JniHandleOwnership.TransferLocalRef);
        }

        [Register("forResult", "(I)V", "")]
        public void ForResult(int requestCode)
        {
            // Unlike the other instance methods, this calls a void Java method, so nothing comes
            // back to chain on.
            if (id_forResult_I == IntPtr.Zero)
                id_forResult_I = JNIEnv.GetMethodID(class_ref, "forResult", "(I)V");
            JValue[] args = { new JValue(requestCode) };
            JNIEnv.CallVoidMethod(Handle, id_forResult_I, args);
        }

        [Register("from", "(Landroid/app/Activity;)Lio/selsatia/picker/Picker;", "")]
        public static Picker From(Activity activity)
        {
            // Because the Java method is static, the ID comes from GetStaticMethodID and the call
            // goes to the class reference instead of an instance Handle.
            if (id_from_Landroid_app_Activity_ == IntPtr.Zero)
                id_from_Landroid_app_Activity_ = JNIEnv.GetStaticMethodID(class_ref, "from", "(Landroid/app/Activity;)Lio/selsatia/picker/Picker;");
            JValue[] args = { new JValue(activity) };
            return GetObject<Picker>(JNIEnv.CallStaticObjectMethod(class_ref, id_from_Landroid_app_Activity_, args), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Build a entrance you can start from an Activity.
        /// </summary>
        /// <param name="activity">
        /// Current activity.
        /// </param>
        /// <returns>
        /// Picker Instance
        /// </returns>
        [Register("from", "(Landroid/app/Activity;Ljava/util/Set;)Lio/selsatia/picker/Picker;", "")]
        public static Picker From(Activity activity, ICollection<MimeType> mimeTypes)
        {
            if (id_from_Landroid_app_Activity_Ljava_util_Set_ == IntPtr.Zero)
                id_from_Landroid_app_Activity_Ljava_util_Set_ = JNIEnv.GetStaticMethodID(class_ref, "from", "(Landroid/app/Activity;Ljava/util/Set;)Lio/selsatia/picker/Picker;");
            // Builds a local Java Set from the C# collection; the finally block deletes that local
            // reference even when the call throws, since JNI local references otherwise stay alive
            // until the surrounding native frame ends.
            IntPtr nativeMimeTypes = JavaSet<MimeType>.ToLocalJniHandle(mimeTypes);
            try
            {
                JValue[] args = { new JValue(activity), new JValue(nativeMimeTypes) };
                return GetObject<Picker>(JNIEnv.CallStaticObjectMethod(class_ref, id_from_Landroid_app_Activity_Ljava_util_Set_, args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeMimeTypes);
            }
        }

        /// <summary>
        /// Build a entrance you can start from an Fragment.
        /// </summary>
        /// <param name="fragment">
        /// Current Fragment.
        /// </param>
        /// <returns>
        /// Picker Instance
        /// </returns>
        [Register("from", "(Landroid/support/v4/app/Fragment;)Lio/selsatia/picker/Picker;", "")]
        public static Picker From(Android.Support.V4.App.Fragment fragment)
        {
            if (id_from_Landroid_support_v4_app_Fragment_ == IntPtr.Zero)
                id_from_Landroid_support_v4_app_Fragment_ = JNIEnv.GetStaticMethodID(class_ref, "from", "(Landroid/support/v4/app/Fragment;)Lio/selsatia/picker/Picker;");
            // Same static lookup and call as the Activity overload, with a support Fragment as the
            // only argument.
            JValue[] args = { new JValue(fragment) };
            return GetObject<Picker>(JNIEnv.CallStaticObjectMethod(class_ref, id_from_Landroid_support_v4_app_Fragment_, args), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Build a entrance you can start from an Fragment.
        /// </summary>
        /// <param name="fragment">
        /// Current Fragment.
        /// </param>
        /// <returns>
        /// Picker Instance
        /// </returns>
        [Register("from", "(Landroid/support/v4/app/Fragment;Ljava/util/Set;)Lio/selsatia/picker/Picker;", "")]
        public static Picker From(Android.Support.V4.App.Fragment fragment, ICollection<MimeType> mimeTypes)
        {
            if (id_from_Landroid_support_v4_app_Fragment_Ljava_util_Set_ == IntPtr.Zero)
                id_from_Landroid_support_v4_app_Fragment_Ljava_util_Set_ = JNIEnv.GetStaticMethodID(class_ref, "from", "(Landroid/support/v4/app/Fragment;Ljava/util/Set;)Lio/selsatia/picker/Picker;");
            // Same Set conversion and cleanup in finally as the Activity overload.
            IntPtr nativeMimeTypes = JavaSet<MimeType>.ToLocalJniHandle(mimeTypes);
            try
            {
                JValue[] args = { new JValue(fragment), new JValue(nativeMimeTypes) };
                return GetObject<Picker>(JNIEnv.CallStaticObjectMethod(class_ref, id_from_Landroid_support_v4_app_Fragment_Ljava_util_Set_, args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeMimeTypes);
            }
        }

        [Register("quality", "(II)Lio/selsatia/picker/Picker;", "")]
        public Picker Quality(int min, int max)
        {
            if (id_quality_II == IntPtr.Zero)
                id_quality_II = JNIEnv.GetMethodID(class_ref, "quality", "(II)Lio/selsatia/picker/Picker;");
            // min and max are passed unchanged, min first, matching the (II) signature.
            JValue[] args = { new JValue(min), new JValue(max) };
            return GetObject<Picker>(JNIEnv.CallObjectMethod(Handle, id_quality_II, args), JniHandleOwnership.TransferLocalRef);
        }

        [Register("resume", "(Ljava/util/List;)Lio/selsatia/picker/Picker;", "")]
        public Picker Resume(IList<Android.Net.Uri> uris)
        {
            if (id_resume_Ljava_util_List_ == IntPtr.Zero)
                id_resume_Ljava_util_List_ = JNIEnv.GetMethodID(class_ref, "resume", "(Ljava/util/List;)Lio/selsatia/picker/Picker;");
            // The C# list becomes a local java.util.List for this call only; its reference is
            // released in finally whatever the outcome.
            IntPtr nativeUris = JavaList<Android.Net.Uri>.ToLocalJniHandle(uris);
            try
            {
                JValue[] args = { new JValue(nativeUris) };
                return GetObject<Picker>(JNIEnv.CallObjectMethod(Handle, id_resume_Ljava_util_List_, args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeUris);
            }
        }

        [Register("setEngine", "(Lio/selsatia/picker/engine/LoadEngine;)Lio/selsatia/picker/Picker;", "")]
        public Picker SetEngine(IO.Selsatia.Picker.Engine.ILoadEngine engine)
        {
            if (id_setEngine_Lio_selsatia_picker_engine_LoadEngine_ == IntPtr.Zero)
                id_setEngine_Lio_selsatia_picker_engine_LoadEngine_ = JNIEnv.GetMethodID(class_ref, "setEngine", "(Lio/selsatia/picker/engine/LoadEngine;)Lio/selsatia/picker/Picker;");
            // JValue carries the Java handle of the engine wrapper, so the Java method receives
            // the Java object behind the ILoadEngine.
            JValue[] args = { new JValue(engine) };
            return GetObject<Picker>(JNIEnv.CallObjectMethod(Handle, id_setEngine_Lio_selsatia_picker_engine_LoadEngine_, args), JniHandleOwnership.TransferLocalRef);
        }

        [Register("singleChoice", "()Lio/selsatia/picker/Picker;", "")]
        public Picker SingleChoice()
        {
            if (id_singleChoice == IntPtr.Zero)
                id_singleChoice = JNIEnv.GetMethodID(class_ref, "singleChoice", "()Lio/selsatia/picker/Picker;");
            // Takes no arguments, so this uses the CallObjectMethod overload without an argument
            // array.
            return GetObject<Picker>(JNIEnv.CallObjectMethod(Handle, id_singleChoice), JniHandleOwnership.TransferLocalRef);
        }

        [Register("startCamera", "(Z)Lio/selsatia/picker/Picker;", "")]
        public Picker StartCamera(bool start)
        {
            if (id_startCamera_Z == IntPtr.Zero)
                id_startCamera_Z = JNIEnv.GetMethodID(class_ref, "startCamera", "(Z)Lio/selsatia/picker/Picker;");
            // Same pattern as EnableCamera: the bool is passed as a JNI boolean (Z), and the
            // returned Picker is wrapped for chaining.
            JValue[] args = { new JValue(start) };
            return GetObject<Picker>(JNIEnv.CallObjectMethod(Handle, id_startCamera_Z, args), JniHandleOwnership.TransferLocalRef);
        }
    }
}
