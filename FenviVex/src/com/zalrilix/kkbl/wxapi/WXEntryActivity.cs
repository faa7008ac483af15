/*
 * An exported Android activity registered under the fixed class name
 * com.zalrilix.kkbl.wxapi.WXEntryActivity. It adds nothing and inherits all its WeChat callback
 * handling from Umeng's WXCallbackActivity.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Com.Umeng.Weixin.Callback;
using FenviVex.Helpers;
using Xamarin.Forms;


namespace com.zalrilix.kkbl.wxapi
{
	[Activity(Name = "com.zalrilix.kkbl.wxapi.WXEntryActivity", Exported = true)]
	public class WXEntryActivity : WXCallbackActivity
	{


	}
}
