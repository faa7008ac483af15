/*
 * Binds a Java interface to C# through Xamarin.Android registration, so managed code can call or
 * implement its three methods across JNI.
 */
using System;

namespace Com.Umeng.Commonsdk.Framework
{
	/// <summary>
	/// The third argument names the invoker type that wraps a Java object implementing this
	/// interface when it reaches managed code.
	/// </summary>
	[Android.Runtime.Register ("com/umeng/commonsdk/framework/UMLogDataProtocol", "", "Com.Umeng.Commonsdk.Framework.IUMLogDataProtocolInvoker")]
	public interface IUMLogDataProtocol : Android.Runtime.IJavaObject, IDisposable
	{
		[Android.Runtime.Register ("removeCacheData", "(Ljava/lang/Object;)V", "GetRemoveCacheData_Ljava_lang_Object_Handler:Com.Umeng.Commonsdk.Framework.IUMLogDataProtocolInvoker, ZensaNo.Binding.Droid")]
		void RemoveCacheData (Java.Lang.Object p0);

		/// <summary>
		/// The JNI signature (J)Lorg/json/JSONObject; means the Java method takes a long and
		/// returns a JSONObject.
		/// </summary>
		[Android.Runtime.Register ("setupReportData", "(J)Lorg/json/JSONObject;", "GetSetupReportData_JHandler:Com.Umeng.Commonsdk.Framework.IUMLogDataProtocolInvoker, ZensaNo.Binding.Droid")]
		Org.Json.JSONObject SetupReportData (long p0);

		/// <summary>
		/// The signature (Ljava/lang/Object;I)V takes an object and an int and returns nothing.
		/// </summary>
		[Android.Runtime.Register ("workEvent", "(Ljava/lang/Object;I)V", "GetWorkEvent_Ljava_lang_Object_IHandler:Com.Umeng.Commonsdk.Framework.IUMLogDataProtocolInvoker, ZensaNo.Binding.Droid")]
		void WorkEvent (Java.Lang.Object p0, int p1);
	}
}
