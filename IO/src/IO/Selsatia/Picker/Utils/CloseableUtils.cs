/*
 * Exposes the static Java method CloseableUtils.close to C# by passing the Java object behind the
 * given ICloseable in one static call, with the method ID looked up once and cached.
 */
namespace IO.Selsatia.Picker.Utils
{
    using System;
    using Android.Runtime;

    /// <summary>
    /// CloseableUtils 关闭资源工具类
    /// </summary>
    [Register("io/selsatia/picker/utils/CloseableUtils", DoNotGenerateAcw = true)]
    public class CloseableUtils : Java.Lang.Object
    {
        internal static IntPtr java_class_handle;
        private static IntPtr id_close_Ljava_io_Closeable_;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("io/selsatia/picker/utils/CloseableUtils", ref java_class_handle); }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(CloseableUtils); }
        }

        protected CloseableUtils(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register("close", "(Ljava/io/Closeable;)V", "")]
        public static void Close(Java.IO.ICloseable closeable)
        {
            // A zero ID means the lookup has not run yet; later calls reuse the cached ID.
            if (id_close_Ljava_io_Closeable_ == IntPtr.Zero)
                id_close_Ljava_io_Closeable_ = JNIEnv.GetStaticMethodID(class_ref, "close", "(Ljava/io/Closeable;)V");
            // The signature is void, so no result reference comes back that would need releasing.
            JValue[] args = { new JValue(closeable) };
            JNIEnv.CallStaticVoidMethod(class_ref, id_close_Ljava_io_Closeable_, args);
        }
    }
}
