/*
 * A Xamarin.Forms page model that walks the user through choosing a community, then a building,
 * then a room, and then looks up the matching house to hand back to the previous page. Init
 * receives a BuyDetailInfo, and SelectCummun pushes the community search page. ReverseInit takes
 * the chosen community, resets the later steps and loads its buildings with SearchBuildsAsync.
 * Picker selections go through SelectBuild and SelectRoom, which fill names and room lists, and
 * Complete sends the request and pops with the first hit. The visibility flags switch each level
 * between a plain label, a picker fed by loaded data, and a manual entry. IsComplete gates every
 * step on the placeholder strings.
 */
using FenviVex.Common;
using FenviVex.Models.ClientSource;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Models.HouseSourceModel.SearchHouse;
using FenviVex.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace FenviVex.PageModels.ClientSource.CustomSearchHouse
{
    public class SelectHousePageModel : FenviVex.Common.BasePageModel
    {
        #region 变量
        /// <summary>
        /// Each flag setter raises a change only when the value differs. For the building and room
        /// levels, the flags pick one of three modes: label (nothing loaded yet), picker (a list is
        /// available), or entry (manual typing).
        /// </summary>
        bool _BuildingPickerVisible;
        public bool BuildingPickerVisible
        {
            get
            {
                return _BuildingPickerVisible;
            }
            internal set
            {
                if (_BuildingPickerVisible != value)
                {
                    _BuildingPickerVisible = value;
                    RaisePropertyChanged("BuildingPickerVisible");
                }
            }
        }

        bool _BuildingEntryVisibel;
        public bool BuildingEntryVisibel
        {
            get
            {
                return _BuildingEntryVisibel;
            }
            internal set
            {
                if (_BuildingEntryVisibel != value)
                {
                    _BuildingEntryVisibel = value;
                    RaisePropertyChanged("BuildingEntryVisibel");
                }
            }
        }

        bool _RoomPickerVisible;
        public bool RoomPickerVisible
        {
            get
            {
                return _RoomPickerVisible;
            }
            internal set
            {
                if (_RoomPickerVisible != value)
                {
                    _RoomPickerVisible = value;
                    RaisePropertyChanged("RoomPickerVisible");
                }
            }
        }

        bool _RoomEntryVisible;
        public bool RoomEntryVisible
        {
            get
            {
                return _RoomEntryVisible;
            }
            internal set
            {
                if (_RoomEntryVisible != value)
                {
                    _RoomEntryVisible = value;
                    RaisePropertyChanged("RoomEntryVisible");
                }
            }
        }

        bool _RoomLabelVisibel;
        public bool RoomLabelVisibel
        {
            get
            {
                return _RoomLabelVisibel;
            }
            internal set
            {
                if (_RoomLabelVisibel != value)
                {
                    _RoomLabelVisibel = value;
                    RaisePropertyChanged("RoomLabelVisibel");
                }
            }
        }

        bool _BuildLabelVisibel;
        public bool BuildLabelVisibel
        {
            get
            {
                return _BuildLabelVisibel;
            }
            internal set
            {
                if (_BuildLabelVisibel != value)
                {
                    _BuildLabelVisibel = value;
                    RaisePropertyChanged("BuildLabelVisibel");
                }
            }
        }
        /// <summary>
        /// "请搜索" here means no community is chosen yet. IsComplete compares against that literal,
        /// and ReverseInit compares the incoming community name against this value.
        /// </summary>
        public string CummunName
        {
            get
            {
                return _cummunName;
            }
            internal set
            {
                if (!string.Equals(_cummunName, value, System.StringComparison.Ordinal))
                {
                    _cummunName = value;
                    RaisePropertyChanged("CummunName");
                }
            }
        }
        /// <summary>
        /// This holds defaultString until a building is picked, and "" when manual entry is opened.
        /// IsComplete treats both as not chosen.
        /// </summary>
        public string BuildingName
        {
            get
            {
                return _buildingName;
            }
            set
            {
                if (!string.Equals(_buildingName, value, System.StringComparison.Ordinal))
                {
                    _buildingName = value;
                    RaisePropertyChanged("BuildingName");
                }
            }
        }
        public string RoomName
        {
            get
            {
                return _roomName;
            }
            set
            {
                if (!string.Equals(_roomName, value, System.StringComparison.Ordinal))
                {
                    _roomName = value;
                    RaisePropertyChanged("RoomName");
                }
            }
        }
        /// <summary>
        /// Parallel to BuildingList, in the same order. SelectBuild maps a picker index on these
        /// names straight to BuildingList[index].
        /// </summary>
        public ObservableCollection<string> BuildingNameList
        {
            get
            {
                return _buildingNameList;
            }
            set
            {
                if (!object.Equals(_buildingNameList, value))
                {
                    _buildingNameList = value;
                    RaisePropertyChanged("BuildingNameList");
                }
            }
        }
        public List<ReturnBuding> BuildingList
        {
            get
            {
                return _buildingList;
            }
            set
            {
                if (!object.Equals(_buildingList, value))
                {
                    _buildingList = value;
                    RaisePropertyChanged("BuildingList");
                }
            }
        }
        /// <summary>
        /// Parallel to RoomList, in the same order, so SelectRoom can index RoomList with the
        /// picker position.
        /// </summary>
        public ObservableCollection<string> RoomNameList
        {
            get
            {
                return _roomNameList;
            }
            set
            {
                if (!object.Equals(_roomNameList, value))
                {
                    _roomNameList = value;
                    RaisePropertyChanged("RoomNameList");
                }
            }
        }
        public List<RoomListItem> RoomList
        {
            get
            {
                return _roomList;
            }
            set
            {
                if (!object.Equals(_roomList, value))
                {
                    _roomList = value;
                    RaisePropertyChanged("RoomList");
                }
            }
        }
        /// <summary>
        /// Set from Init and passed on to the community search page. Complete reads strRealtyType
        /// and TradeType from it.
        /// </summary>
        public BuyDetailInfo _model
        {
            get
            {
                return __model;
            }
            set
            {
                if (!object.Equals(__model, value))
                {
                    __model = value;
                    RaisePropertyChanged("_model");
                }
            }
        }
        /// <summary>
        /// Replaced by ReverseInit with the chosen community. SelectBuild, Complete and ReverseInit
        /// all read CommunityID.Value.
        /// </summary>
        public CommunityOutputDto CommunityResult
        {
            get
            {
                return _CommunityResult;
            }
            set
            {
                if (!object.Equals(_CommunityResult, value))
                {
                    _CommunityResult = value;
                    RaisePropertyChanged("CommunityResult");
                }
            }
        }
        public ReturnBuding BuildingResult
        {
            get
            {
                return _BuildingResult;
            }
            set
            {
                if (!object.Equals(_BuildingResult, value))
                {
                    _BuildingResult = value;
                    RaisePropertyChanged("BuildingResult");
                }
            }
        }
        public RoomListItem RoomResult
        {
            get
            {
                return _RoomResult;
            }
            set
            {
                if (!object.Equals(_RoomResult, value))
                {
                    _RoomResult = value;
                    RaisePropertyChanged("RoomResult");
                }
            }
        }
        /// <summary>
        /// This placeholder is shown in the building and room fields until a choice is made.
        /// SelectBuild and IsComplete compare against it by value.
        /// </summary>
        public string defaultString = "请选择";

        #endregion
        #region 构造函数
        /// <summary>
        /// The page starts with labels shown and pickers and entries hidden. The collections start
        /// empty rather than null, so later Clear and Add calls work before the first load.
        /// </summary>
        public SelectHousePageModel(IHouseSourceService houseService)
        {
            _houseService = houseService;
            BuildingPickerVisible = false;
            BuildingEntryVisibel = false;
            RoomPickerVisible = false;
            RoomEntryVisible = false;
            RoomLabelVisibel = true;
            BuildLabelVisibel = true;
            BuildingNameList = new ObservableCollection<string>();
            BuildingList = new List<ReturnBuding>();
            RoomNameList = new ObservableCollection<string>();
            RoomList = new List<RoomListItem>();
            CommunityResult = new CommunityOutputDto();
            BuildingResult = new ReturnBuding();
            RoomResult = new RoomListItem();

            CummunName = "请搜索";
            BuildingName = defaultString;
            RoomName = defaultString;
        }
        #endregion
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
                // The as cast leaves _model null if initData is some other type.
                _model = initData as BuyDetailInfo;
            }
        }
        /// <summary>
        /// 选择小区
        /// </summary>
        public void SelectCummun()
        {
            // The chosen community comes back through ReverseInit when the pushed page pops.
            CoreMethods.PushPageModel<CustomSearchHousePageModel>(_model, false, true);
        }
        /// <summary>
        /// 选择栋座
        /// </summary>
        /// <param name="index"></param>
        public void SelectBuild(int index)
        {

            // Step 2 requires only a community to be chosen.
            if (IsComplete(2))
            {
                // 如果栋座不存在 ，则不执行
                if (index < 0)
                {
                    return;
                }
                if (BuildingList == null || BuildingList.Count == 0)
                {
                    SearchBuildsAsync(CommunityResult.CommunityID.Value);
                }
                // The index comes from the building picker, whose names were added in BuildingList
                // order.
                BuildingResult = BuildingList[index];
                //栋座赋值
                BuildingName = BuildingResult.buildingName;
                //如果楼栋的房号存在 ，栋座选择完成 则把房号选择打开 ，关闭手动输入
                if ((BuildingResult.roomList != null) && (BuildingResult.roomList.Count > 0))
                {

                    // The room picker only opens when the building lists rooms. Otherwise the room
                    // is typed in by hand.
                    RoomPickerVisible = true;
                    RoomEntryVisible = false;
                    RoomLabelVisibel = false;
                    // Changing the building clears any room chosen under the previous building.
                    if (!RoomName.Equals(defaultString))
                    {
                        RoomName = defaultString;
                    }
                    // RoomNameList is refilled in place rather than replaced, so the bound picker
                    // keeps the same collection instance.
                    RoomList = BuildingResult.roomList;
                    RoomNameList.Clear();
                    foreach (var item in RoomList)
                    {
                        RoomNameList.Add(item.roomName);
                    }
                }
                else
                {
                    // A building with no listed rooms switches the room to manual entry. Because
                    // RoomName is set to "", IsComplete(4) still blocks until something is typed.
                    RoomPickerVisible = false;
                    RoomLabelVisibel = false;
                    RoomEntryVisible = true;
                    RoomName = "";
                }
            }

        }


        public void SelectRoom(int index)
        {
            // Step 3 needs both a community and a building. An index of -1 means the picker has no
            // selection.
            if (IsComplete(3))
            {
                if (index < 0)
                {
                    return;
                }
                RoomResult = RoomList[index];
                RoomName = RoomResult.roomName;
            }
        }

        public async void Complete()
        {
            // Step 4 needs the community, building and room all set.
            if (IsComplete(4))
            {

                // IDs are sent for the picker path and names for the entry path, and each level is
                // decided on its own. For example, a building picked from the list plus a typed
                // room sends buildingID and roomName, with roomID and buildingName null.
                // realtyType is strRealtyType minus 100, so "101" becomes 1. RealtyStatus is fixed
                // to {0}.
                CustomSearchHouseRequest request = new CustomSearchHouseRequest()
                {
                    communityIDs = new List<int>() { CommunityResult.CommunityID.Value },
                    realtyType = int.Parse(_model.strRealtyType) - 100,
                    RealtyStatus = new List<int>() { 0 },
                    buildingID = BuildingEntryVisibel?null:new int?(BuildingResult.buildingID),
                    roomID = RoomEntryVisible?null:new int?(RoomResult.roomID),
                    hotRealty = false,
                    buildingName = BuildingEntryVisibel?BuildingName:null,
                    sortFlag = true,
                    roomName = RoomEntryVisible?RoomName:null,
                    tradeType = _model.TradeType                             // 出售或出租
                };
                // When the network check fails, nothing further happens here.
                bool isServiceNormal = await CheckNetWork(showAlert: true);
                if (isServiceNormal)
                {
                    CustomSearchHouseResult result = await _houseService.CustomSearchHouse(request);
                    // Only the first item counts. An item carrying errorMsg is treated the same as
                    // no result.
                    if ((null != result) && (null != result.items) && (result.items.Count > 0)&&(null==result.items[0].errorMsg))
                    {
                        var returndata = result.items[0];
                        // Blank names in the returned item are filled from what the user picked or
                        // typed.
                        if (string.IsNullOrEmpty(returndata.buildingName))
                        {
                            returndata.buildingName = BuildingName;
                        }
                        if (string.IsNullOrEmpty(returndata.roomName))
                        {
                            returndata.roomName = RoomName;
                        }
                        // A missing or zero realtyID means no house matched. The toast is shown
                        // and the user stays on the page.
                        if(!returndata.realtyID.HasValue || returndata.realtyID == 0)
                        {
                            ShowToactIndicator("暂无相关房源数据,请重新选择");
                            return;
                        }

                        // The item is handed back to the previous page model as its returned data.
                        CoreMethods.PopPageModel(returndata, false, true);
                    }
                    else
                    {
                        ShowToactIndicator("暂无相关房源数据,请重新选择");
                    }

                }

            }
        }
        #region 判断是否选择

        /// <param name="index">当前步骤</param>
        private bool IsComplete(int index)
        {

            // The checks are cumulative. Index 2 checks the community, 3 also checks the building,
            // and 4 also checks the room. The first missing one shows its toast and returns false.
            // For example, IsComplete(3) with a community set and BuildingName still "请选择" shows
            // "请选择栋座" and returns false. Any index below 2 always returns true.
            if (CummunName.Equals("请搜索") || string.IsNullOrEmpty(CummunName))
            {
                if (index >= 2)
                {
                    ShowToactIndicator("请选择小区");
                    return false;
                }

            }
            if (BuildingName.Equals(defaultString) || string.IsNullOrEmpty(BuildingName))
            {
                if (index >= 3)
                {
                    ShowToactIndicator("请选择栋座");
                    return false;
                }

            }
            if (RoomName.Equals(defaultString) || string.IsNullOrEmpty(RoomName))
            {
                if (index >= 4)
                {
                    ShowToactIndicator("请选择房号");
                    return false;
                }

            }
            return true;
        }
        #endregion
        /// <summary>
        /// This is async void, so callers continue before the buildings arrive and the lists are
        /// filled later. There are three outcomes. An empty list puts both building and room into
        /// manual entry with blank names. A non-empty list with IsOK switches the building to
        /// picker mode and resets the names to the placeholder. A null result or null returnData
        /// leaves the flags unchanged.
        /// </summary>
        private async void SearchBuildsAsync(int communityId)
        {
            bool isServiceNormal = await CheckNetWork(showAlert: true);
            if (isServiceNormal)
            {
                ShowBusyIndicator("加载中");
                BuildingDto result = await _houseService.GetBuilding(communityId);



                if (null != result)
                {

                    // This branch does not check IsOK; only the non-empty branch does.
                    if ((null != result.returnData) && (result.returnData.Count == 0))
                    {
                        ShowToactIndicator("暂无可选栋座,请手动输入");
                        BuildingPickerVisible = false;
                        BuildLabelVisibel = false;
                        BuildingEntryVisibel = true;
                        BuildingName = "";
                        RoomPickerVisible = false;
                        RoomLabelVisibel = false;
                        RoomEntryVisible = true;
                        RoomName = "";
                    }
                    else if ((null != result.returnData) && (result.IsOK) && (result.returnData.Count > 0))
                    {
                        // The old list is emptied before the returned list takes its place.
                        // BuildingNameList stays the same instance and is refilled, so its binding
                        // is kept.
                        BuildingNameList.Clear();
                        BuildingList.Clear();
                        BuildingList = result.returnData;
                        foreach (var item in result.returnData)
                        {
                            BuildingNameList.Add(item.buildingName);
                        }
                        BuildingPickerVisible = true;
                        BuildingName = defaultString;
                        RoomName = defaultString;
                        BuildLabelVisibel = false;   //楼栋标签
                        BuildingEntryVisibel = false; //楼栋文本输入栏
                    }
                }
                // The busy indicator is hidden whichever branch ran, once GetBuilding has
                // returned.
                HideBusyIndicator();

            }
        }
        /// <summary>
        /// Injected through the constructor and used for both the building lookup and the house
        /// search.
        /// </summary>
        private IHouseSourceService _houseService;

        /// <summary>
        /// Receives the community chosen on the search page. If its name equals the current one,
        /// the existing building and room choices are kept. Otherwise every later step goes back to
        /// label mode and the buildings are reloaded.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            if (returnedData != null)
            {
                CommunityResult = returnedData as CommunityOutputDto;
                if (CommunityResult.CommunityName.Equals(CummunName))
                {
                    return;
                }
                // 选择不同小区要进行重置
                BuildingName = defaultString;
                RoomName = defaultString;
                BuildLabelVisibel = true;
                RoomLabelVisibel = true;
                BuildingPickerVisible = false;
                BuildingEntryVisibel = false;
                RoomPickerVisible = false;
                RoomEntryVisible = false;
                // The name is set before the reload starts, so IsComplete(2) already passes when
                // the buildings arrive.
                CummunName = CommunityResult.CommunityName;
                SearchBuildsAsync(CommunityResult.CommunityID.Value);

            }
        }


        #region 变量
        // 小区名称
        private string _cummunName;

        // 栋座名称
        private string _buildingName;

        // 栋座名称集合
        private ObservableCollection<string> _buildingNameList;

        /// <summary>
        /// Holds the building objects behind BuildingNameList; SelectBuild indexes it by picker
        /// position.
        /// </summary>
        private List<ReturnBuding> _buildingList;
        // 房间名称
        private string _roomName;


        // 房间名称集合
        private ObservableCollection<string> _roomNameList;

        private List<RoomListItem> _roomList;


        /// <summary>
        /// Backing field for the _model property.
        /// </summary>
        BuyDetailInfo __model;
        private CommunityOutputDto _CommunityResult;
        private ReturnBuding _BuildingResult;
        private RoomListItem _RoomResult;


        #endregion




    }
}
