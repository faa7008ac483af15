/*
 * Reports whether a SIM card is present by reading the SIM state from the telephony service of the
 * current activity.
 */
using System;
using Android.Content;
using Android;
using Android.Telephony;
using Java.Lang;
using Android.Runtime;
using Plugin.CurrentActivity;
using System.Security.Cryptography;
using Java.Interop;
using System.Linq;
using Xamarin.Forms;
using FenviVex.Services;

namespace FenviVex.Droid.Services
{
    class ReadSIMCardMsgServer_Droid:IReadSIMCardMsgServer
    {

        bool IReadSIMCardMsgServer.readSIMCardMsgWith_IsHasSIM()
        {


            TelephonyManager mTelephonyMgr = (TelephonyManager)CrossCurrentActivity.Current.Activity.GetSystemService(Context.TelephonyService);

            Java.Lang.StringBuffer sb = new StringBuffer();
            try
            {

                // 返回SIM卡状态
                SimState sim_state = mTelephonyMgr.SimState;
                // Only the Absent state puts the marker text in the buffer, so every other state,
                // including unknown or locked, makes the method return true.
                if (sim_state == SimState.Absent)
                    sb.Append("无卡");

            }
            catch (System.Exception e)
            {
                // Rethrows unchanged, so telephony errors reach the caller.
                throw;
            }

            string result;
            result = sb.ToString();
            if (result == "无卡")
            {

                return false;

            } else
            {
                return true;
            }


        }

    }
}
