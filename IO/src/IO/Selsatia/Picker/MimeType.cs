/*
 * Wraps a Java enum: the three constants are read as static Java fields, and the static helpers
 * call the enum's own factory methods and convert what comes back into managed collections or
 * arrays. Every member resolves the class through class_ref and caches its method or field ID in a
 * static on first use. CheckType is the only instance call, and because the class is sealed it
 * dispatches directly on Handle.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace IO.Selsatia.Picker {
	[global::Android.Runtime.RegisterAttribute ("io/selsatia/picker/MimeType", DoNotGenerateAcw=true)]
	public sealed class MimeType : global::Java.Lang.Enum {
		/// <java-name>
		/// GIF
		/// </java-name>
		[global::Android.Runtime.Register ("GIF")]
		public static global::IO.Selsatia.Picker.MimeType Gif {
			// Each read fetches the constant anew from the Java static field; only the field ID is
			// cached, in GIF_jfieldId.
			get {
				if (GIF_jfieldId == IntPtr.Zero)
					GIF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GIF", "Lio/selsatia/picker/MimeType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GIF_jfieldId);
				return global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.MimeType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
		static IntPtr GIF_jfieldId;

		/// <java-name>
		/// JPEG
		/// </java-name>
		[global::Android.Runtime.Register ("JPEG")]
		public static global::IO.Selsatia.Picker.MimeType Jpeg {
			get {
				if (JPEG_jfieldId == IntPtr.Zero)
					JPEG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "JPEG", "Lio/selsatia/picker/MimeType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, JPEG_jfieldId);
				return global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.MimeType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
		static IntPtr JPEG_jfieldId;

		/// <java-name>
		/// PNG
		/// </java-name>
		[global::Android.Runtime.Register ("PNG")]
		public static global::IO.Selsatia.Picker.MimeType Png {
			get {
				if (PNG_jfieldId == IntPtr.Zero)
					PNG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PNG", "Lio/selsatia/picker/MimeType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PNG_jfieldId);
				return global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.MimeType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
		static IntPtr PNG_jfieldId;

		/// <summary>
		/// Class reference filled on first use; every static helper below calls into the Java class
		/// through it.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("io/selsatia/picker/MimeType", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MimeType); }
		}

		/// <summary>
		/// Wraps an existing Java enum constant; it is internal, so callers outside this assembly
		/// can't construct one directly.
		/// </summary>
		internal MimeType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_allOf;
		// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='MimeType']/method[@name='allOf' and count(parameter)=0]"
		[global::Android.Runtime.Register ("allOf", "()Ljava/util/Set;", "")]
		public static unsafe global::System.Collections.Generic.ICollection<global::IO.Selsatia.Picker.MimeType> AllOf ()
		{
			if (id_allOf == IntPtr.Zero)
				id_allOf = JNIEnv.GetStaticMethodID (class_ref, "allOf", "()Ljava/util/Set;");
			try {
				// The Java call returns a java.util.Set; FromJniHandle wraps it as an ICollection
				// and takes over the local reference.
				return global::Android.Runtime.JavaSet<global::IO.Selsatia.Picker.MimeType>.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_allOf), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_checkType_Landroid_content_ContentResolver_Landroid_net_Uri_;
		// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='MimeType']/method[@name='checkType' and count(parameter)=2 and parameter[1][@type='android.content.ContentResolver'] and parameter[2][@type='android.net.Uri']]"
		[global::Android.Runtime.Register ("checkType", "(Landroid/content/ContentResolver;Landroid/net/Uri;)Z", "")]
		public unsafe bool CheckType (global::Android.Content.ContentResolver p0, global::Android.Net.Uri p1)
		{
			if (id_checkType_Landroid_content_ContentResolver_Landroid_net_Uri_ == IntPtr.Zero)
				id_checkType_Landroid_content_ContentResolver_Landroid_net_Uri_ = JNIEnv.GetMethodID (class_ref, "checkType", "(Landroid/content/ContentResolver;Landroid/net/Uri;)Z");
			try {
				// Two JValues in a stack buffer carry the resolver and URI references, in the
				// order the Java signature lists them.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// No threshold check as in the other bindings: the class is sealed, so GetType is
				// always MimeType and a plain virtual call is enough.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_checkType_Landroid_content_ContentResolver_Landroid_net_Uri_, __args);
				return __ret;
			} finally {
			}
		}

		static IntPtr id_of_Lio_selsatia_picker_MimeType_;
		// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='MimeType']/method[@name='of' and count(parameter)=1 and parameter[1][@type='io.selsatia.picker.MimeType']]"
		[global::Android.Runtime.Register ("of", "(Lio/selsatia/picker/MimeType;)Ljava/util/Set;", "")]
		public static unsafe global::System.Collections.Generic.ICollection<global::IO.Selsatia.Picker.MimeType> Of (global::IO.Selsatia.Picker.MimeType p0)
		{
			if (id_of_Lio_selsatia_picker_MimeType_ == IntPtr.Zero)
				id_of_Lio_selsatia_picker_MimeType_ = JNIEnv.GetStaticMethodID (class_ref, "of", "(Lio/selsatia/picker/MimeType;)Ljava/util/Set;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Single-value form of of; the set Java builds is wrapped the same way as in
				// AllOf.
				return global::Android.Runtime.JavaSet<global::IO.Selsatia.Picker.MimeType>.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_of_Lio_selsatia_picker_MimeType_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached apart from the one-argument of, because the two overloads have different JNI
		/// signatures.
		/// </summary>
		static IntPtr id_of_Lio_selsatia_picker_MimeType_arrayLio_selsatia_picker_MimeType_;
		// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='MimeType']/method[@name='of' and count(parameter)=2 and parameter[1][@type='io.selsatia.picker.MimeType'] and parameter[2][@type='io.selsatia.picker.MimeType[]']]"
		[global::Android.Runtime.Register ("of", "(Lio/selsatia/picker/MimeType;[Lio/selsatia/picker/MimeType;)Ljava/util/Set;", "")]
		public static unsafe global::System.Collections.Generic.ICollection<global::IO.Selsatia.Picker.MimeType> Of (global::IO.Selsatia.Picker.MimeType p0, params global::IO.Selsatia.Picker.MimeType[] p1)
		{
			if (id_of_Lio_selsatia_picker_MimeType_arrayLio_selsatia_picker_MimeType_ == IntPtr.Zero)
				id_of_Lio_selsatia_picker_MimeType_arrayLio_selsatia_picker_MimeType_ = JNIEnv.GetStaticMethodID (class_ref, "of", "(Lio/selsatia/picker/MimeType;[Lio/selsatia/picker/MimeType;)Ljava/util/Set;");
			// The params array becomes a new Java array so it can go through JNI as the vararg;
			// for example Of(Jpeg, Png, Gif) arrives with p1 holding Png and Gif, which go into a
			// two-element Java array.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				return global::Android.Runtime.JavaSet<global::IO.Selsatia.Picker.MimeType>.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_of_Lio_selsatia_picker_MimeType_arrayLio_selsatia_picker_MimeType_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Skipped when p1 is null, so nothing is copied back into a missing managed array.
				if (p1 != null) {
					// Copies the Java array's elements back into p1 before the local reference is
					// deleted, so any change Java made to the array shows in the caller's array.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='MimeType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lio/selsatia/picker/MimeType;", "")]
		public static unsafe global::IO.Selsatia.Picker.MimeType ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lio/selsatia/picker/MimeType;");
			// The name is passed as a new Java string; Java's enum valueOf needs the exact
			// constant name, and any other name makes Java throw IllegalArgumentException.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.MimeType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Freed in finally so the local string reference is released even when valueOf
				// throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='MimeType']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lio/selsatia/picker/MimeType;", "")]
		public static unsafe global::IO.Selsatia.Picker.MimeType[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lio/selsatia/picker/MimeType;");
			try {
				// GetArray converts the returned Java array into a managed MimeType[] and releases
				// the local reference; Java's values() hands back a fresh array each call, so
				// changing the result doesn't affect later calls.
				return (global::IO.Selsatia.Picker.MimeType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::IO.Selsatia.Picker.MimeType));
			} finally {
			}
		}

	}
}
