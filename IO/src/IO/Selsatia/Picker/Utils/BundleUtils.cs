/*
 * Lets C# call the static Java method BundleUtils.buildKey: BuildKey turns the name into a Java
 * string, passes it along with the Java class, and converts the Java string result back into a
 * .NET string.
 */
namespace IO.Selsatia.Picker.Utils
{
    using System;
    using Android.Runtime;

    /// <summary>
    /// BundleUtils:包装数据Bundle工具类
    /// </summary>
    [Register("io/selsatia/picker/utils/BundleUtils", DoNotGenerateAcw = true)]
    public class BundleUtils : Java.Lang.Object
    {
        internal static IntPtr java_class_handle;
        private static IntPtr id_buildKey_Ljava_lang_Class_Ljava_lang_String_;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("io/selsatia/picker/utils/BundleUtils", ref java_class_handle); }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(BundleUtils); }
        }

        /// <summary>
        /// Only wraps a Java reference that already exists; nothing in this class creates a new
        /// Java BundleUtils.
        /// </summary>
        protected BundleUtils(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register("buildKey", "(Ljava/lang/Class;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static string BuildKey(Java.Lang.Class clazz, string name)
        {
            if (id_buildKey_Ljava_lang_Class_Ljava_lang_String_ == IntPtr.Zero)
                id_buildKey_Ljava_lang_Class_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "buildKey", "(Ljava/lang/Class;Ljava/lang/String;)Ljava/lang/String;");
            // NewString makes a local Java string reference, which the finally block deletes even
            // if the call throws.
            IntPtr nativeName = JNIEnv.NewString(name);
            try
            {
                JValue[] args = { new JValue(clazz), new JValue(nativeName) };
                // TransferLocalRef lets GetString release the returned Java string once it has
                // been converted.
                return JNIEnv.GetString(JNIEnv.CallStaticObjectMethod(class_ref, id_buildKey_Ljava_lang_Class_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeName);
            }
        }
    }
}
