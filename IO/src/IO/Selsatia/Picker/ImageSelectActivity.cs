/*
 * Lets .NET code drive a Java activity and lets Java call back into managed overrides. Outward
 * calls resolve the Java class through class_ref, cache each method or field ID in a static on
 * first use, and then invoke it over JNI. They choose a virtual or nonvirtual call by comparing
 * GetType with ThresholdType. Inward calls arrive at the static n_ methods, whose delegates the
 * Get…Handler methods build once and which the Register attributes name; each finds the managed
 * wrapper for the Java this and calls the matching virtual member. The class declares the
 * AlbumCollection.IOnDirectorySelectListener interface and exposes OnReset and OnSelect, which
 * take an Album.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Selsatia.Picker {
	[global::Android.Runtime.RegisterAttribute ("io/selsatia/picker/ImageSelectActivity", DoNotGenerateAcw=true)]
	public class ImageSelectActivity : global::Android.Support.V4.App.FragmentActivity, global::IO.Selsatia.Picker.Control.AlbumCollection.IOnDirectorySelectListener {
		/// <java-name>
		/// EXTRA_RESULT_SELECTION
		/// </java-name>
		[global::Android.Runtime.Register ("EXTRA_RESULT_SELECTION")]
		public static string ExtraResultSelection {
			// Each read fetches the current value of the Java static field; only the field ID is
			// cached. TransferLocalRef lets GetString release the local reference once the string
			// is converted.
			get {
				if (EXTRA_RESULT_SELECTION_jfieldId == IntPtr.Zero)
					EXTRA_RESULT_SELECTION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EXTRA_RESULT_SELECTION", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EXTRA_RESULT_SELECTION_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Zero until the first read of ExtraResultSelection looks the field ID up; a JNI field ID
		/// stays valid while its class is loaded, so one lookup serves every later read.
		/// </summary>
		static IntPtr EXTRA_RESULT_SELECTION_jfieldId;

		/// <java-name>
		/// EXTRA_RESUME_LIST
		/// </java-name>
		[global::Android.Runtime.Register ("EXTRA_RESUME_LIST")]
		public static string ExtraResumeList {
			// Same pattern as ExtraResultSelection, with its own cached ID in
			// EXTRA_RESUME_LIST_jfieldId.
			get {
				if (EXTRA_RESUME_LIST_jfieldId == IntPtr.Zero)
					EXTRA_RESUME_LIST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EXTRA_RESUME_LIST", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EXTRA_RESUME_LIST_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
		static IntPtr EXTRA_RESUME_LIST_jfieldId;

		/// <java-name>
		/// EXTRA_SELECTION_SPEC
		/// </java-name>
		[global::Android.Runtime.Register ("EXTRA_SELECTION_SPEC")]
		public static string ExtraSelectionSpec {
			get {
				if (EXTRA_SELECTION_SPEC_jfieldId == IntPtr.Zero)
					EXTRA_SELECTION_SPEC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EXTRA_SELECTION_SPEC", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EXTRA_SELECTION_SPEC_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
		static IntPtr EXTRA_SELECTION_SPEC_jfieldId;

		/// <java-name>
		/// REQUEST_CODE_CAPTURE
		/// </java-name>
		[global::Android.Runtime.Register ("REQUEST_CODE_CAPTURE")]
		public const int RequestCodeCapture = 3;

		/// <java-name>
		/// STATE_CAPTURE_PHOTO_URI
		/// </java-name>
		[global::Android.Runtime.Register ("STATE_CAPTURE_PHOTO_URI")]
		public static string StateCapturePhotoUri {
			// The field name and the signature string must match the Java declaration exactly, or
			// GetStaticFieldID fails.
			get {
				if (STATE_CAPTURE_PHOTO_URI_jfieldId == IntPtr.Zero)
					STATE_CAPTURE_PHOTO_URI_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STATE_CAPTURE_PHOTO_URI", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, STATE_CAPTURE_PHOTO_URI_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
		static IntPtr STATE_CAPTURE_PHOTO_URI_jfieldId;

		/// <summary>
		/// Holds the JNI class reference; class_ref fills it on first use and reuses it afterwards.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("io/selsatia/picker/ImageSelectActivity", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark where this binding sits in the hierarchy; the
		/// member calls below compare GetType against ThresholdType to pick virtual or nonvirtual
		/// dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ImageSelectActivity); }
		}

		/// <summary>
		/// Wraps a Java activity object that already exists; transfer says whether this wrapper
		/// takes over the JNI reference it is given.
		/// </summary>
		protected ImageSelectActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.selsatia.picker']/class[@name='ImageSelectActivity']/constructor[@name='ImageSelectActivity' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public ImageSelectActivity ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already attached; the early return keeps a
			// second Java object from being created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass needs a Java object of its own Java type, which
				// StartCreateInstance finds from GetType; that Java type is what routes overridden
				// callbacks back to the subclass.
				if (GetType () != typeof (ImageSelectActivity)) {
					SetHandle (global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V", new JValue[0]), JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V", new JValue[0]);
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// Allocation and construction are split: SetHandle binds this wrapper to the
				// allocated object before FinishCreateInstance runs the Java constructor, so calls
				// made from that constructor can find the managed peer.
				SetHandle (global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static Delegate cb_getMediaStoreCompat;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of MediaStoreCompat, so the runtime can ask for this
		/// delegate when binding the Java method to managed code; it is built on first request and
		/// cached in cb_getMediaStoreCompat, so every later request gets the same one.
		/// </summary>
		static Delegate GetGetMediaStoreCompatHandler ()
		{
			if (cb_getMediaStoreCompat == null)
				cb_getMediaStoreCompat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMediaStoreCompat);
			return cb_getMediaStoreCompat;
		}

		/// <summary>
		/// Entry point for Java calls to getMediaStoreCompat: it finds the wrapper for the Java
		/// this without taking its reference (DoNotTransfer, as the reference belongs to the
		/// calling frame), reads the possibly overridden property, and hands Java a new local
		/// reference to the result.
		/// </summary>
		static IntPtr n_GetMediaStoreCompat (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Selsatia.Picker.ImageSelectActivity __this = global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.ImageSelectActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.MediaStoreCompat);
		}
#pragma warning restore 0169

		static IntPtr id_getMediaStoreCompat;
		public virtual global::IO.Selsatia.Picker.Utils.MediaStoreCompat MediaStoreCompat {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='ImageSelectActivity']/method[@name='getMediaStoreCompat' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getMediaStoreCompat", "()Lio/selsatia/picker/utils/MediaStoreCompat;", "GetGetMediaStoreCompatHandler")]
			get {
				// The ID looked up against class_ref serves only the virtual call; the nonvirtual
				// branch looks its ID up against ThresholdClass on every call.
				if (id_getMediaStoreCompat == IntPtr.Zero)
					id_getMediaStoreCompat = JNIEnv.GetMethodID (class_ref, "getMediaStoreCompat", "()Lio/selsatia/picker/utils/MediaStoreCompat;");
				try {
					// When the object is exactly ImageSelectActivity, a normal virtual call
					// reaches the Java implementation. For a subclass, a virtual call would land
					// in the subclass's Java override, which forwards back to the managed override
					// and would loop when that override calls base, so the nonvirtual call pins
					// this class's Java implementation.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.Utils.MediaStoreCompat> (JNIEnv.CallObjectMethod (Handle, id_getMediaStoreCompat), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.Utils.MediaStoreCompat> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMediaStoreCompat", "()Lio/selsatia/picker/utils/MediaStoreCompat;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_onReset_Lio_selsatia_picker_model_Album_;
#pragma warning disable 0169
		static Delegate GetOnReset_Lio_selsatia_picker_model_Album_Handler ()
		{
			if (cb_onReset_Lio_selsatia_picker_model_Album_ == null)
				cb_onReset_Lio_selsatia_picker_model_Album_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnReset_Lio_selsatia_picker_model_Album_);
			return cb_onReset_Lio_selsatia_picker_model_Album_;
		}

		/// <summary>
		/// Java-to-managed entry for onReset: both references are borrowed from the calling frame,
		/// hence DoNotTransfer, and the Album wrapper is passed to the virtual OnReset so a managed
		/// override runs.
		/// </summary>
		static void n_OnReset_Lio_selsatia_picker_model_Album_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Selsatia.Picker.ImageSelectActivity __this = global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.ImageSelectActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::IO.Selsatia.Picker.Model.Album p0 = global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.Model.Album> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnReset (p0);
		}
#pragma warning restore 0169

		static IntPtr id_onReset_Lio_selsatia_picker_model_Album_;
		// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='ImageSelectActivity']/method[@name='onReset' and count(parameter)=1 and parameter[1][@type='io.selsatia.picker.model.Album']]"
		[global::Android.Runtime.Register ("onReset", "(Lio/selsatia/picker/model/Album;)V", "GetOnReset_Lio_selsatia_picker_model_Album_Handler")]
		public virtual unsafe void OnReset (global::IO.Selsatia.Picker.Model.Album p0)
		{
			if (id_onReset_Lio_selsatia_picker_model_Album_ == IntPtr.Zero)
				id_onReset_Lio_selsatia_picker_model_Album_ = JNIEnv.GetMethodID (class_ref, "onReset", "(Lio/selsatia/picker/model/Album;)V");
			try {

				// The single argument sits in a stack buffer that lives only for this call; the
				// JValue carries p0's Java reference.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same virtual-or-nonvirtual choice as in MediaStoreCompat.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onReset_Lio_selsatia_picker_model_Album_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onReset", "(Lio/selsatia/picker/model/Album;)V"), __args);
			} finally {
			}
		}

		static Delegate cb_onSelect_Lio_selsatia_picker_model_Album_;
#pragma warning disable 0169
		static Delegate GetOnSelect_Lio_selsatia_picker_model_Album_Handler ()
		{
			if (cb_onSelect_Lio_selsatia_picker_model_Album_ == null)
				cb_onSelect_Lio_selsatia_picker_model_Album_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnSelect_Lio_selsatia_picker_model_Album_);
			return cb_onSelect_Lio_selsatia_picker_model_Album_;
		}

		/// <summary>
		/// Mirrors the onReset entry point but forwards to OnSelect.
		/// </summary>
		static void n_OnSelect_Lio_selsatia_picker_model_Album_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Selsatia.Picker.ImageSelectActivity __this = global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.ImageSelectActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::IO.Selsatia.Picker.Model.Album p0 = global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.Model.Album> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnSelect (p0);
		}
#pragma warning restore 0169

		static IntPtr id_onSelect_Lio_selsatia_picker_model_Album_;
		// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='ImageSelectActivity']/method[@name='onSelect' and count(parameter)=1 and parameter[1][@type='io.selsatia.picker.model.Album']]"
		[global::Android.Runtime.Register ("onSelect", "(Lio/selsatia/picker/model/Album;)V", "GetOnSelect_Lio_selsatia_picker_model_Album_Handler")]
		public virtual unsafe void OnSelect (global::IO.Selsatia.Picker.Model.Album p0)
		{
			if (id_onSelect_Lio_selsatia_picker_model_Album_ == IntPtr.Zero)
				id_onSelect_Lio_selsatia_picker_model_Album_ = JNIEnv.GetMethodID (class_ref, "onSelect", "(Lio/selsatia/picker/model/Album;)V");
			try {

				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onSelect_Lio_selsatia_picker_model_Album_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onSelect", "(Lio/selsatia/picker/model/Album;)V"), __args);
			} finally {
			}
		}

		static Delegate cb_prepareCapture_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPrepareCapture_Ljava_lang_String_Handler ()
		{
			if (cb_prepareCapture_Ljava_lang_String_ == null)
				cb_prepareCapture_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_PrepareCapture_Ljava_lang_String_);
			return cb_prepareCapture_Ljava_lang_String_;
		}

		static void n_PrepareCapture_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Selsatia.Picker.ImageSelectActivity __this = global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.ImageSelectActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java passes a java.lang.String reference; GetString turns it into a managed string
			// without freeing the reference, which the Java caller still owns.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PrepareCapture (p0);
		}
#pragma warning restore 0169

		static IntPtr id_prepareCapture_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='ImageSelectActivity']/method[@name='prepareCapture' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("prepareCapture", "(Ljava/lang/String;)V", "GetPrepareCapture_Ljava_lang_String_Handler")]
		public virtual unsafe void PrepareCapture (string p0)
		{
			if (id_prepareCapture_Ljava_lang_String_ == IntPtr.Zero)
				id_prepareCapture_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "prepareCapture", "(Ljava/lang/String;)V");
			// The managed string becomes a new Java string before the call; this local reference
			// is what the finally block releases.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_prepareCapture_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepareCapture", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Released whether the call returns or throws, so repeated calls don't pile up
				// local references in the current JNI frame.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_setResult;
#pragma warning disable 0169
		static Delegate GetSetResultHandler ()
		{
			if (cb_setResult == null)
				cb_setResult = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetResult);
			return cb_setResult;
		}

		/// <summary>
		/// Lets a Java call to setResult() reach a managed override of SetResult.
		/// </summary>
		static void n_SetResult (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Selsatia.Picker.ImageSelectActivity __this = global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.ImageSelectActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResult ();
		}
#pragma warning restore 0169

		static IntPtr id_setResult;
		// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='ImageSelectActivity']/method[@name='setResult' and count(parameter)=0]"
		[global::Android.Runtime.Register ("setResult", "()V", "GetSetResultHandler")]
		public virtual void SetResult ()
		{
			// No arguments, so no JValue buffer is needed; dispatch follows the same threshold
			// check as the other members.
			if (id_setResult == IntPtr.Zero)
				id_setResult = JNIEnv.GetMethodID (class_ref, "setResult", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setResult);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setResult", "()V"));
			} finally {
			}
		}

		static Delegate cb_showCameraAction;
#pragma warning disable 0169
		static Delegate GetShowCameraActionHandler ()
		{
			if (cb_showCameraAction == null)
				cb_showCameraAction = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowCameraAction);
			return cb_showCameraAction;
		}

		/// <summary>
		/// Java-to-managed entry for showCameraAction, forwarding to the virtual ShowCameraAction.
		/// </summary>
		static void n_ShowCameraAction (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Selsatia.Picker.ImageSelectActivity __this = global::Java.Lang.Object.GetObject<global::IO.Selsatia.Picker.ImageSelectActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowCameraAction ();
		}
#pragma warning restore 0169

		static IntPtr id_showCameraAction;
		// Metadata.xml XPath method reference: path="/api/package[@name='io.selsatia.picker']/class[@name='ImageSelectActivity']/method[@name='showCameraAction' and count(parameter)=0]"
		[global::Android.Runtime.Register ("showCameraAction", "()V", "GetShowCameraActionHandler")]
		public virtual void ShowCameraAction ()
		{
			if (id_showCameraAction == IntPtr.Zero)
				id_showCameraAction = JNIEnv.GetMethodID (class_ref, "showCameraAction", "()V");
			try {
				// A subclass that overrides ShowCameraAction and calls base lands here with
				// GetType differing from ThresholdType, and so takes the nonvirtual path to this
				// class's Java method.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_showCameraAction);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showCameraAction", "()V"));
			} finally {
			}
		}

	}
}
