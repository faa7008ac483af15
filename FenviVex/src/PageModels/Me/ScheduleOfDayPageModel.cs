/*
 * Shows a paged list of schedule messages fetched from IMeService's GetOtherMessageData under the
 * key "m06", mapped into SystemOfAnnouncementModel items for display. LoadScheduleData clears on
 * refresh and checks the network. It then builds a new model for each message from its title,
 * content, id and formatted time, and appends it to the bound collection. Appearing and the
 * refresh command both start a reload of page 0 without awaiting it.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using System.Collections.ObjectModel;

using FenviVex.Common;
using FenviVex.Models;
using Xamarin.Forms;
using FenviVex.Services;

namespace FenviVex.PageModels.Me
{
    //日程安排串
    public class ScheduleOfDayPageModel : BasePageModel
    {
        IMeService _meService;
        private Command _ScheduleOfDayListFreshCommand;
        /// <summary>
        /// Holds models built in this class from the service's messages, not the service objects
        /// themselves.
        /// </summary>
        private ObservableCollection<SystemOfAnnouncementModel> _ScheduleOfDayListSource;
        private bool _IsRefreshing;
        private Command _DoDetailLabCommand;

        public Command ScheduleOfDayListFreshCommand
        {
            set
            {
                if (Equals(_ScheduleOfDayListFreshCommand, value))
                    return;
                _ScheduleOfDayListFreshCommand = value;
                RaisePropertyChanged(nameof(ScheduleOfDayListFreshCommand));
            }
            get
            {
                return _ScheduleOfDayListFreshCommand;
            }
        }

        public ObservableCollection<SystemOfAnnouncementModel> ScheduleOfDayListVDatas
        {
            set
            {
                if (Equals(_ScheduleOfDayListSource, value))
                    return;
                _ScheduleOfDayListSource = value;
                RaisePropertyChanged(nameof(ScheduleOfDayListVDatas));
            }
            get
            {
                return _ScheduleOfDayListSource;
            }
        }

        public bool IsRefreshing
        {
            set
            {
                if (_IsRefreshing == value)
                    return;
                _IsRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
            get
            {
                return _IsRefreshing;
            }
        }

        public Command DoDetailLabCommand
        {
            set
            {
                if (Equals(_DoDetailLabCommand, value))
                    return;
                _DoDetailLabCommand = value;
                RaisePropertyChanged(nameof(DoDetailLabCommand));
            }
            get
            {
                return _DoDetailLabCommand;
            }
        }

        public ScheduleOfDayPageModel(IMeService meService)
        {
            _meService = meService;
            ScheduleOfDayListVDatas = new ObservableCollection<SystemOfAnnouncementModel>();
            ScheduleOfDayListFreshCommand = new Command(ScheduleOfDayListFreshFunc);
            DoDetailLabCommand = new Command(DoDetailLabCommandFunc);

        }

        /// <summary>
        /// With IsRefresh false, items from pageIndex are appended to what is already shown.
        /// </summary>
        public async Task LoadScheduleData(int pageIndex, bool IsRefresh)
        {
            if (IsRefresh)
            {
                ScheduleOfDayListVDatas.Clear();

            }

            // When there is no connection, the service is not called, and a refreshing load leaves
            // the list empty.
            bool isOpen = await CheckNetWork(true);
            if (isOpen)
            {
                var tempPageInfo = await _meService.GetOtherMessageData("m06", pageIndex);

                // The service result wraps its items in a messages list. The message's content
                // becomes the model's body, and its time is passed through UIFactory.SetTimeFormat
                // before display.
                foreach (var item in tempPageInfo.messages)
                {
                    SystemOfAnnouncementModel model = new SystemOfAnnouncementModel { title = item.title, body = item.content, id = item.id, time = UIFactory.SetTimeFormat(item.time) };
                    ScheduleOfDayListVDatas.Add(model);
                }

            }
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // Not awaited, so the load keeps running after ViewIsAppearing returns.
            LoadScheduleData(0, true);
        }


        public void ScheduleOfDayListFreshFunc()
        {
            // This empties the list at once. LoadScheduleData clears it again because refresh is
            // true.
            ScheduleOfDayListVDatas.Clear();
            LoadScheduleData(0, true);
            // Set as soon as the unawaited load has started, before any items arrive.
            IsRefreshing = false;

        }

        public void DoDetailLabCommandFunc()
        {

        }


    }
}
