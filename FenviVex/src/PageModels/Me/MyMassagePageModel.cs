/*
 * Backs a message list page whose rows are grouped by category. The constructor stores the
 * injected service, starts with an empty collection and wires both commands. Init then loads rows
 * through LoadMessageData, which replaces the whole collection only when the network check passes.
 * Tapping a row records an analytics event for its category, swaps the row for a copy with isNews
 * false at a fixed position, and pushes the matching detail page model with the original item. The
 * refresh command reloads the list and clears IsRefresh when done.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using FreshMvvm;
using FenviVex.Models;
using FenviVex.Services;
using Xamarin.Forms;
using System.Collections.Generic;
using FenviVex.Common;

namespace FenviVex.PageModels.Me
{
    public class MyMassagePageModel : FenviVex.Common.BasePageModel
    {
        Command _massageListFreshCommand;
        ObservableCollection<MessagesItem> _massageList;
        Command _dOListVItemTapedCommand;
        bool _isRefresh;

        public Command MassageListFreshCommand
        {
            get
            {
                return _massageListFreshCommand;
            }
            set
            {
                if (Equals(_massageListFreshCommand, value))
                {
                    return;
                }
                _massageListFreshCommand = value;
                RaisePropertyChanged(nameof(MassageListFreshCommand));
            }
        }

        public ObservableCollection<MessagesItem> MassageList
        {
            get { return _massageList; }
            set
            {
                if (Equals(_massageList, value))
                {
                    return;
                }
                _massageList = value;
                RaisePropertyChanged(nameof(MassageList));
            }
        }

        public Command DOListVItemTapedCommand
        {
            get
            {
                return _dOListVItemTapedCommand;
            }
            set
            {
                if (Equals(_dOListVItemTapedCommand, value))
                {
                    return;
                }
                _dOListVItemTapedCommand = value;
                RaisePropertyChanged(nameof(DOListVItemTapedCommand));
            }
        }

        public bool IsRefresh
        {
            get { return _isRefresh; }
            set
            {
                if (_isRefresh != value)
                {
                    _isRefresh = value;
                    RaisePropertyChanged(nameof(IsRefresh));
                }
            }
        }

        readonly IMeService _meService;

        //构造函数
        public MyMassagePageModel(IMeService meService)
        {
            _meService = meService;
            // Starting non-null lets the refresh method call Count and Clear before any load has
            // finished.
            MassageList = new ObservableCollection<MessagesItem>();

            MassageListFreshCommand = new Command(MasageLisVFreshingFunc);
            // Command takes an Action<object> here, so the method group resolves to the private
            // object overload rather than the MessagesItem one.
            DOListVItemTapedCommand = new Command(DOListVItemTapedFunc);
        }

        /// <summary>
        /// Being async void, Init returns to FreshMvvm at the first await, so the page can show
        /// before the list is loaded.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            await LoadMessageData();
        }

        void DOListVItemTapedFunc(object obj)
        {
        }

        public void DOListVItemTapedFunc(MessagesItem item)
        {

            // Categories are matched by exact string. An item whose category matches none of the
            // four branches is left untouched, and no page is pushed.
            if (item.category == "系统公告")
            {
                Dictionary<string, string> _trackingEventsPost = new Dictionary<string, string>();
                _trackingEventsPost.Add("消息栏目", item.category);
                UmengAnalytics.TrackEvent("我的消息 - 系统公告", _trackingEventsPost);

                // Remove returns false and changes nothing when item is not in the list, and the
                // Insert that follows still runs. Insert at index 0 works on any list, but the
                // later branches need at least 1, 2 or 3 remaining items, or Insert throws
                // ArgumentOutOfRangeException.
                MassageList.Remove(item);
                // A new MessagesItem that copies category, summary and time with isNews false
                // takes the row's place, so the collection raises change events for that position.
                MassageList.Insert(0, new MessagesItem()
                {
                    category = item.category,
                    summary = item.summary,
                    isNews = false,
                    time = item.time
                });
                // The original item, not the copy, is the navigation data, and false pushes the
                // page non-modally.
                CoreMethods.PushPageModel<SystemOfAnnouncementPageModel>(item, false, Animate);
            }
            else if (item.category == "报备进度")
            {
                Dictionary<string, string> _trackingEventsPost = new Dictionary<string, string>();
                _trackingEventsPost.Add("消息栏目", item.category);
                UmengAnalytics.TrackEvent("我的消息 - 报备进度", _trackingEventsPost);

                MassageList.Remove(item);
                MassageList.Insert(1, new MessagesItem()
                {
                    category = item.category,
                    summary = item.summary,
                    isNews = false,
                    time = item.time
                });
                CoreMethods.PushPageModel<ProgressReportPageModel>(item, false, Animate);
            }
            else if (item.category == "下架房源")
            {
                Dictionary<string, string> _trackingEventsPost = new Dictionary<string, string>();
                _trackingEventsPost.Add("消息栏目", item.category);
                UmengAnalytics.TrackEvent("我的消息 - 下架房源", _trackingEventsPost);

                MassageList.Remove(item);
                // For example, with four rows and this item at index 2, removing leaves three and
                // inserting at 2 puts the copy back where the row was.
                MassageList.Insert(2, new MessagesItem()
                {
                    category = item.category,
                    summary = item.summary,
                    isNews = false,
                    time = item.time
                });
                CoreMethods.PushPageModel<OffHoseResourcesPageModel>(item, false, Animate);
            }
            else if (item.category == "其他消息")
            {
                Dictionary<string, string> _trackingEventsPost = new Dictionary<string, string>();
                _trackingEventsPost.Add("消息栏目", item.category);
                UmengAnalytics.TrackEvent("我的消息-其他消息", _trackingEventsPost);

                MassageList.Remove(item);
                MassageList.Insert(3, new MessagesItem()
                {
                    category = item.category,
                    summary = item.summary,
                    isNews = false,
                    time = item.time
                });
                CoreMethods.PushPageModel<ScheduleOfDayPageModel>(item, false, Animate);
            }

        }



        /// <summary>
        /// CheckNetWork(true) decides whether to call the service; when it returns false the
        /// current list stays as it is.
        /// </summary>
        async Task LoadMessageData()
        {
            var isNetWork = await CheckNetWork(true);
            if (isNetWork)
            {
                // The service's collection replaces the reference, so the setter raises a
                // MassageList change instead of per-item events.
                MassageList = await _meService.GetMyMassListDatas();
            }
        }

        protected override async void ViewIsAppearing(object sender, System.EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
        }

        public async void MasageLisVFreshingFunc()
        {
            // A null or empty list is loaded without clearing, and IsRefresh is cleared on this
            // path too.
            if (MassageList == null || MassageList.Count == 0)
            {
                await LoadMessageData();
                IsRefresh = false;
                return;
            }

            // Cleared before loading, so an offline refresh leaves the list empty and later pulls
            // load at the check above.
            MassageList.Clear();
            await LoadMessageData();

            IsRefresh = false;
        }
    }
}
