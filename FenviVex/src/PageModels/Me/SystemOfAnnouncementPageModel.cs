/*
 * Backs a system announcements page. On initialisation and on pull-to-refresh it asks IMeService
 * for page 0 of announcements and fills two bound views of the result. Each returned item is
 * mapped into a SystemOfAnnouncementModel for the flat SysOfAnouncementListDatas list, and is also
 * added unchanged to Group, which is then appended to obs_Group for grouped display. The
 * constructor must create the collections and the command before Init runs, because the load
 * method clears and adds to them without null checks. Each public setter raises PropertyChanged
 * only when the value actually changes.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using FenviVex.Common;
using Acr.UserDialogs;
using FenviVex.Services;
using FenviVex.Models;
using System;
using System.Collections.ObjectModel;

namespace FenviVex.PageModels.Me
{
    //系统公告
    public class SystemOfAnnouncementPageModel : BasePageModel
    {
        /// <summary>
        /// Injected through the constructor, this is the only data source here, queried by page
        /// index in SysOfAnouncementListData.
        /// </summary>
        IMeService _meService;
        private Command _SysOfAnouncementListFreshCommand;
        private ObservableCollection<SystemOfAnnouncementModel> _SysOfAnouncementListSource;


        /// <summary>
        /// A single group instance is reused across loads. It receives the raw service items, while
        /// the flat list gets mapped models.
        /// </summary>
        SystemOfAnnouncementModelGroup _Group;

        public Command SysOfAnouncementListFreshCommand
        {
            set
            {
                // Equals stops PropertyChanged from firing again when the same command instance is
                // assigned a second time.
                if (Equals(_SysOfAnouncementListFreshCommand, value))
                    return;
                _SysOfAnouncementListFreshCommand = value;
                RaisePropertyChanged(nameof(SysOfAnouncementListFreshCommand));
            }
            get
            {
                return _SysOfAnouncementListFreshCommand;
            }
        }

        public ObservableCollection<SystemOfAnnouncementModel> SysOfAnouncementListDatas
        {
            set
            {
                if (Equals(_SysOfAnouncementListSource, value))
                    return;
                _SysOfAnouncementListSource = value;
                RaisePropertyChanged(nameof(SysOfAnouncementListDatas));
            }
            get
            {
                return _SysOfAnouncementListSource;
            }

        }

        public SystemOfAnnouncementModelGroup Group
        {
            set
            {
                if (Equals(_Group, value))
                    return;
                _Group = value;
                RaisePropertyChanged(nameof(Group));
            }
            get
            {
                return _Group;
            }
        }

        ObservableCollection<SystemOfAnnouncementModelGroup> _Groups;
        /// <summary>
        /// Outer collection for grouped display. A refresh load clears it and then adds at most the
        /// one new Group, and only if that load returned items.
        /// </summary>
        public ObservableCollection<SystemOfAnnouncementModelGroup> obs_Group
        {
            set
            {
                if (Equals(_Groups, value))
                    return;
                _Groups = value;
                RaisePropertyChanged(nameof(obs_Group));
            }
            get
            {
                return _Groups;
            }

        }

        string _SystemAnnoMasgstr;
        private string SystemAnnoMasgstr
        {
            set
            {
                if (string.Equals(_SystemAnnoMasgstr, value))
                    return;
                _SystemAnnoMasgstr = value;
                RaisePropertyChanged(nameof(SystemAnnoMasgstr));
            }
            get
            {
                return _SystemAnnoMasgstr;
            }

        }

        private bool _IsFooterShow;
        public bool IsFooterShow
        {
            set
            {
                if (_IsFooterShow == value)
                    return;
                _IsFooterShow = value;
                RaisePropertyChanged(nameof(IsFooterShow));
            }
            get
            {
                return _IsFooterShow;
            }
        }

        private string _FooterLabel;
        public string FooterLabel
        {
            set
            {
                if (string.Equals(_FooterLabel, value))
                    return;
                _FooterLabel = value;
                RaisePropertyChanged(nameof(FooterLabel));
            }
            get
            {
                return _FooterLabel;
            }
        }

        /// <summary>
        /// In this class it is only ever set to false, by SysOfAnouncementListFreshFunc.
        /// </summary>
        private bool _IsRefreshing;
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

        public SystemOfAnnouncementPageModel(IMeService meService)
        {
            _meService = meService;
            SysOfAnouncementListDatas = new ObservableCollection<SystemOfAnnouncementModel>();
            SysOfAnouncementListFreshCommand = new Command(SysOfAnouncementListFreshFunc);
            Group = new SystemOfAnnouncementModelGroup();
            obs_Group = new ObservableCollection<SystemOfAnnouncementModelGroup>();
        }

        /// <summary>
        /// 用于自动刷新
        /// </summary>
        /// <param name="pageindex"></param>
        /// <param name="IsRefresh"></param>
        /// <returns></returns>
        public async Task SysOfAnouncementListData(int pageindex, bool IsRefresh)
        {
            // A refresh empties both views and swaps in a new Group instance, so the group already
            // held by obs_Group is not appended to. A call with IsRefresh false would keep adding
            // to the current Group and would add that same instance to obs_Group again.
            if (IsRefresh)
            {
                SysOfAnouncementListDatas.Clear();
                Group = new SystemOfAnnouncementModelGroup();
                obs_Group.Clear();
            }

            // The footer is hidden and its text reset at the start of every load.
            IsFooterShow = false;
            FooterLabel = "加载中...";

            // pageindex is passed straight to the service, and both callers in this class pass 0.
            var SysOfAnoList = await _meService.GetSysOfAnnouncementListDatas(pageindex);
            // A null result leaves the views untouched, so after a refresh they stay empty.
            if (SysOfAnoList != null)
            {
                // Only a non-empty page adds rows and adds the group to obs_Group; otherwise both
                // are left as they are.
                if (SysOfAnoList != null && SysOfAnoList.items != null && SysOfAnoList.items.Count > 0)
                {
                    foreach (var item in SysOfAnoList.items)
                    {

                        // The time is formatted for display in the flat list only; the group keeps
                        // the item as returned.
                        SysOfAnouncementListDatas.Add(new SystemOfAnnouncementModel { id = item.id, title = item.title, body = item.body, time = UIFactory.SetTimeFormat(item.time) });
                        Group.Add(item);
                    }
                    // This is added after the loop, so the group already holds the whole page when
                    // it enters obs_Group.
                    obs_Group.Add(Group);
                    IsFooterShow = false;
                }

            }

        }

        /// <summary>
        /// Loads once when the page model is initialised rather than on every appearance. Returning
        /// to the page does not reload; only pull-to-refresh does.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            // This call is not awaited, so Init returns while the service call is still pending,
            // and the collections fill in later when it completes.
            SysOfAnouncementListData(0, true);
        }

        /// <summary>
        /// Pull-to-refresh always restarts from page 0 with an emptied flat list.
        /// </summary>
        private void SysOfAnouncementListFreshFunc()
        {
            SysOfAnouncementListData(0, true);
            // Because the load is not awaited, this line runs as soon as the load first yields at
            // an await, not after the data has arrived.
            IsRefreshing = false;
        }


    }
}
