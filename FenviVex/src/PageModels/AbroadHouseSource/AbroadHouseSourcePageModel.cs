/*
 * Runs a listing page of overseas houses. The constructor wires the commands. Init, the retry
 * button and pull-to-refresh all call LoadAbroadHouseData for page 0. That method checks the
 * network, fetches one page from the injected service, turns each raw item into an AbroadHouseData
 * row and adds it to AbroadHouseList. It reports the outcome to the view through isNullLayout,
 * isRefreshBtn, IsRefreshing and the footer flags, so a notice layout replaces the list when there
 * is no network, no data or a failure. Row commands and header commands push or pop other page
 * models.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.PageModels;
using FenviVex.Services.AbroadHouseSource;

namespace FenviVex.PageModels.AbroadHouseSource
{
    public class AbroadHouseSourcePageModel : BasePageModel
    {
        #region 下拉刷新
        private bool _IsRefreshing;
        public bool IsRefreshing
        {
            get
            {
                return _IsRefreshing;
            }

            set
            {
                // Returning early on an unchanged value keeps the view from getting repeated
                // change notifications; the other setters here follow the same pattern.
                if (_IsRefreshing == value)
                    return;
                _IsRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }
        #endregion

        #region 点击重试按钮

        private Command _RefreshBtnCommand;
        public Command RefreshBtnCommand
        {
            get
            {
                return _RefreshBtnCommand;
            }

            set
            {
                if (object.Equals(_RefreshBtnCommand, value))
                    return;

                _RefreshBtnCommand = value;
                RaisePropertyChanged("RefreshBtnCommand");
            }
        }

        //无网络或无数据布局
        private bool _isNullLayout;
        public bool isNullLayout
        {
            get
            {
                return _isNullLayout;
            }
            set
            {
                if (_isNullLayout == value)
                    return;

                _isNullLayout = value;
                // IsShowContentListV has no field of its own and is computed from _isNullLayout,
                // so it must be raised here as well, or the list layout would not swap with the
                // notice layout.
                RaisePropertyChanged("IsShowContentListV");
                RaisePropertyChanged("isNullLayout");
            }
        }


        private bool _isRefreshBtn;
        public bool isRefreshBtn
        {
            get
            {
                return _isRefreshBtn;
            }
            set
            {
                if (_isRefreshBtn == value)
                    return;

                _isRefreshBtn = value;
                RaisePropertyChanged("isRefreshBtn");
            }
        }

        /// <summary>
        /// 是否出现有数据时的布局
        /// </summary>
        public bool IsShowContentListV
        {
            get { return !_isNullLayout; }
        }

        #endregion
        #region Property

        private Command _ListVRefreshComm;
        public Command ListVRefreshComm
        {
            get
            {
                return _ListVRefreshComm;
            }

            set
            {
                if (object.Equals(_ListVRefreshComm, value))
                    return;

                _ListVRefreshComm = value;
                RaisePropertyChanged("ListVRefreshComm");
            }
        }




        //Null Layout TextLabel 
        private string _nullListLabelText;
        public string nullListLabelText
        {
            get
            {
                return _nullListLabelText;
            }
            set
            {
                // Ordinal comparison, so only an exact character match counts as unchanged.
                if (String.Equals(_nullListLabelText, value, StringComparison.Ordinal))
                    return;

                _nullListLabelText = value;
                RaisePropertyChanged("nullListLabelText");
            }
        }
        //Null Lyout Image
        private ImageSource _nullListImageSource;
        public ImageSource nullListImageSource
        {
            get
            {
                return _nullListImageSource;
            }
            set
            {
                if (object.Equals(_nullListImageSource, value))
                    return;

                _nullListImageSource = value;
                RaisePropertyChanged("nullListImageSource");
            }
        }

        // 房源信息列表
        private ObservableCollection<AbroadHouseData> _AbroadHouseList;
        public ObservableCollection<AbroadHouseData> AbroadHouseList
        {
            get
            {
                return _AbroadHouseList;
            }

            set
            {
                if (object.Equals(_AbroadHouseList, value))
                    return;

                _AbroadHouseList = value;
                RaisePropertyChanged("AbroadHouseList");
            }
        }

        //转跳页面
        private Command _SearchBarStackLGerCommand;
        public Command SearchBarStackLGerCommand
        {
            get
            {
                return _SearchBarStackLGerCommand;
            }

            set
            {
                if (object.Equals(_SearchBarStackLGerCommand, value))
                    return;

                _SearchBarStackLGerCommand = value;
                RaisePropertyChanged("SearchBarStackLGerCommand");
            }
        }

        //返回上一页
        private Command _goBackImgVLGerCommand;
        public Command goBackImgVLGerCommand
        {
            get
            {
                return _goBackImgVLGerCommand;
            }

            set
            {
                if (object.Equals(_goBackImgVLGerCommand, value))
                    return;

                _goBackImgVLGerCommand = value;
                RaisePropertyChanged("goBackImgVLGerCommand");
            }
        }

        private Command _historyLabGerComm;
        public Command historyLabGerComm
        {
            get
            {
                return _historyLabGerComm;
            }

            set
            {
                if (object.Equals(_historyLabGerComm, value))
                    return;

                _historyLabGerComm = value;
                RaisePropertyChanged("historyLabGerComm");
            }
        }

        #endregion

        #region Contrustor
        public AbroadHouseSourcePageModel(IAbroadHouseService abroadHouseService)
        {
            _abroadHouseService = abroadHouseService;

            // The list is created once; loads only clear this same instance and add to it, so the
            // view's binding stays on one collection.
            AbroadHouseList = new ObservableCollection<AbroadHouseData>();

            isNullLayout = false;

            SearchBarStackLGerCommand = new Command(SearchBarStackLGerCommandFunc);
            goBackImgVLGerCommand = new Command(GoBackImgVLGerCommandFunc);
            historyLabGerComm = new Command(PushToHistoryReportCommFunc);
            ListVRefreshComm = new Command(ListVRefreshCommFunc);

            RefreshBtnCommand = new Command(RefreshBtnCommandFunc);
        }
        #endregion

        #region property
        private IAbroadHouseService _abroadHouseService;

        #endregion

        #region function
        /// <summary>
        /// Being async void, Init returns to the framework before the load finishes. The busy
        /// indicator stays up until the awaited load completes, and LoadAbroadHouseData catches its
        /// own exceptions.
        /// </summary>
        public async override void Init(object initData)
        {
            base.Init(initData);
            ShowBusyIndicator("加载中");
            await LoadAbroadHouseData(0, true, true);
            HideBusyIndicator();

        }

        /// <summary>
        /// When page is appearing
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
        }

        /// <summary>
        /// 点击重试按钮
        /// </summary>
        private async void RefreshBtnCommandFunc()
        {
            // Both this and ListVRefreshCommFunc pass IsClear true, so both take the clearing
            // branch in LoadAbroadHouseData; their differing IsFirst argument changes nothing
            // there.
            IsRefreshing = true;
            await LoadAbroadHouseData(0, true, true);
            IsRefreshing = false;
        }

        /// <summary>
        /// 列表下拉刷新功能
        /// </summary>
        private async void ListVRefreshCommFunc()
        {
            IsRefreshing = true;
            await LoadAbroadHouseData(0, true, false);
            IsRefreshing = false;
        }

        /// <summary>
        /// 获取海外房源列表信息
        /// </summary>
        /// <param name="pageIndex"></param> 页面数
        /// <param name="IsClear"></param>是否清空列表
        /// <param name="IsFirst"></param>是否第一次加载
        /// <returns></returns>
        public async Task LoadAbroadHouseData(int pageIndex, bool IsClear, bool IsFirst)
        {
            // Resetting the notice and footer first stops a notice from an earlier load from
            // staying on screen over fresh results.
            isNullLayout = false;
            IsFooterShow = false;

            try
            {
                bool isConnection = await CheckNetWork(true);
                if (isConnection)
                {
                    // Only the first branch runs when IsClear is true. For example, (0, true,
                    // true) clears the rows, while (2, false, false) keeps the rows and shows the
                    // "加载中..." footer.
                    if (IsClear)
                    {
                        AbroadHouseList.Clear();
                    }
                    else if (IsClear && !IsFirst)
                    {
                        AbroadHouseList.Clear();
                    }
                    else if (!IsClear && !IsFirst)
                    {
                        FooterLabel = "加载中...";
                        IsFooterShow = true;
                    }

                    #region

                    RootAbroadHouse MyAbroadHouses = await _abroadHouseService.GetAbroadHouseHouseList(pageIndex);
                    // A null response or a null item list gives the no-data notice with no retry
                    // button.
                    if (MyAbroadHouses == null || MyAbroadHouses.items == null)
                    {
                        nullListLabelText = "暂无新房信息!";
                        nullListImageSource = "houseNull.png";
                        isNullLayout = true;
                        isRefreshBtn = false;
                        HideBusyIndicator();
                    }
                    else
                    {
                        if (MyAbroadHouses.items.Count > 0)
                        {
                            foreach (var item in MyAbroadHouses.items)
                            {
                                string houseSize;
                                // Area text examples: no areas gives "--", [90] gives "90㎡", and
                                // [80, 120] gives "80㎡ - 120㎡", because Min() already carries the
                                // unit before the format string adds the second one.
                                if (item.areas.Count == 0)
                                {
                                    houseSize = "--";
                                }
                                else
                                {
                                    if (item.areas.Count == 1)
                                    {
                                        houseSize = String.Format("{0}㎡", item.areas[0]);
                                    }
                                    else
                                    {
                                        houseSize = String.Format("{0} - {1}㎡", item.areas.Min() + "㎡", item.areas.Max());
                                    }
                                }

                                // For example, "90㎡, " followed by the item's nationName.
                                string itemHouseDetail = String.Format("{0}, {1}", houseSize, item.nationName);

                                AbroadHouseData NewHouseItem = new AbroadHouseData
                                {
                                    HouseImage = string.IsNullOrEmpty(item.imageUrl) ? new Uri("http://i1.piimg.com/1949/e8d20ca875653681.jpg") : new Uri(item.imageUrl),
                                    HouseName = string.IsNullOrEmpty(item.name) ? "未知" : item.name,
                                    HousePrice = string.IsNullOrEmpty(string.Format("{0}", item.minPrice)) ? "暂无价格" : string.Format("{0}", item.minPrice),
                                    HouseType = string.IsNullOrEmpty(item.propertyType) ? "未知" : item.propertyType,
                                    HouseDetail = string.IsNullOrEmpty(itemHouseDetail) ? "" : itemHouseDetail,
                                    HouseId = item.id,


                                };

                                // This overrides the initializer's price: an empty formatted value
                                // or a minPrice of 0 gives "暂无价格", and any other value gives its
                                // plain text.
                                if (!string.IsNullOrEmpty(string.Format("{0}", item.minPrice)))
                                {
                                    NewHouseItem.HousePrice = (item.minPrice == 0 ? "暂无价格" : string.Format("{0}", item.minPrice));
                                }
                                else
                                {
                                    NewHouseItem.HousePrice = "暂无价格";
                                }

                                // Each row gets its own command objects bound to this page model's
                                // handlers, which cast their parameter to AbroadHouseData.
                                NewHouseItem.ReportCommand = new Command<object>(GoReport);
                                NewHouseItem.HouseDetailCommand = new Command<object>(GoHouseDetail);
                                AbroadHouseList.Add(NewHouseItem);

                                // Once any row has been added, the "加载中..." footer set for
                                // non-clearing loads is hidden again.
                                IsFooterShow = false;
                            }
                        }
                    }

                    // This also runs after a null response or null items. The exception it then
                    // raises goes to the catch block, which leaves the no-data notice in place
                    // because isNullLayout is already true.
                    if (MyAbroadHouses.items.Count == 0)
                    {
                        FooterLabel = "没有数据";
                        IsFooterShow = true;
                    }

                    #endregion
                }
                else
                {
                    // No network: the notice appears with a retry button. Returning here skips the
                    // empty-list check at the end, so this notice is not replaced.
                    IsRefresh = false;
                    HideBusyIndicator();
                    nullListLabelText = "网络未连接,请检查网络设置!";
                    nullListImageSource = "nonetwork.png";
                    isNullLayout = true;
                    isRefreshBtn = true;
                    return;
                }
            }
            catch (Exception)
            {
                // Any failure clears the refresh state and busy indicator; if no rows remain and no
                // notice is already shown, the notice layout appears with a retry button.
                IsRefresh = false;
                HideBusyIndicator();
                if (AbroadHouseList.Count == 0 && !isNullLayout)
                {
                    nullListLabelText = "加载失败,请点击重试!";
                    nullListImageSource = "houseNull.png";
                    isNullLayout = true;
                    isRefreshBtn = true;
                }
                return;
            }

            // This runs only after a successful fetch. A cleared list that got no rows shows the
            // no-data notice without a retry button.
            if (AbroadHouseList.Count == 0)
            {
                nullListLabelText = "暂无新房信息!";
                nullListImageSource = "houseNull.png";
                isNullLayout = true;
                isRefreshBtn = false;
            }

        }

        /// <summary>
        /// 点击报备按钮
        /// </summary>
        /// <param name="item"></param>
        private void GoReport(object item)
        {
            // The analytics event is recorded before navigation.
            UmengAnalytics.TrackEvent("海外房源-更多-报备", null);

            // The row is marked with FromType 3 and then passed as the same object to the report
            // page, so that page receives the updated value.
            AbroadHouseData model = item as AbroadHouseData;
            model.FromType = 3;
            CoreMethods.PushPageModel<AbroadHouseReportPageModel>(item);

        }

        /// <summary>
        /// 查看详情
        /// </summary>
        /// <param name="item"></param>
        private void GoHouseDetail(object item)
        {
            AbroadHouseData model = item as AbroadHouseData;
            model.FromType = 3;
            // Detail navigation goes through the shared helper, which gets this page model, the
            // marked row and false.
            PushPageModelUtil.GetInstance().AbroadHouseDetailPageModel(this, model, false);
        }

        /// <summary>
        /// 转到搜索页面
        /// </summary>
        private void SearchBarStackLGerCommandFunc()
        {
            // Pushes the search page model with true as its init data.
            CoreMethods.PushPageModel<Search_AbroadHousePageModel>(true);

        }

        /// <summary>
        /// 关闭此界面
        /// </summary>
        private void GoBackImgVLGerCommandFunc()
        {
            // In FreshMvvm this pops as a non-modal page with animation.
            CoreMethods.PopPageModel(false, true);
        }


        /// <summary>
        /// 查看报备历史
        /// </summary>
        private void PushToHistoryReportCommFunc()
        {

            UmengAnalytics.TrackEvent("海外房源-更多-历史报备", null);
            // Records the analytics event, then pushes the report-history page model with true as
            // its init data.
            CoreMethods.PushPageModel<AbroadHistoryReportPageModel>(true);
        }



        #endregion
    }
}
