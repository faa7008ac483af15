/*
 * Holds the URL handed to the map page and shows a busy indicator for a short time while it is
 * set. Init starts two independent tasks. One shows the indicator, blocks its worker thread for
 * two seconds, then hides it. The other copies the navigation data into SenderUrlStr, which
 * notifies bindings.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using FreshMvvm;
using FenviVex.Services;
using FenviVex.Common;
using Plugin.Contacts;
using Plugin.Contacts.Abstractions;
using Plugin.Connectivity;
using FenviVex.Helpers;
using Plugin.Media;
using FenviVex.Models;
using Plugin.Messaging;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using FenviVex.Services.MiniShop;
using Settings = FenviVex.Helpers.Settings;
using Acr.UserDialogs;

namespace FenviVex.PageModels
{
    public class MapViewPageModel : BasePageModel
    {
        
        private string _senderUrlStr;
        public string SenderUrlStr
        {
            get { return _senderUrlStr; }
            set
            {
                if (!string.Equals(_senderUrlStr, value, StringComparison.Ordinal))
                {
                    _senderUrlStr = value;
                    RaisePropertyChanged(nameof(SenderUrlStr));
                }
            }
        }

        public MapViewPageModel()
        {
        }
        public override void Init(object initData)
        {
            base.Init(initData);

            // The task runs on a thread-pool thread, so the two-second sleep keeps the indicator
            // up without blocking the caller of Init.
            Task busyIndicatorTask = new Task(() =>
            {
                ShowBusyIndicator("定位中...");
                System.Threading.Thread.Sleep(2000);
                HideBusyIndicator();
            });
            // Neither task waits for the other, so SenderUrlStr may be set before, during or after
            // the indicator shows. initData must be non-null, or ToString throws inside this task.
            Task senderUrlTask = new Task(() =>
            {
                SenderUrlStr = initData.ToString();
            });
            busyIndicatorTask.Start();
            senderUrlTask.Start();
        }
    }
}
