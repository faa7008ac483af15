/*
 * Drives a form for applying to list a property: the user picks a property type and a community,
 * then a building and a room from pickers or by typing names, and a search then looks up that
 * property. Each chosen value is shown as a label, LightGray with a placeholder while unset and
 * Black once set. When a child page hands back a HouseApplyModel through ReverseInit, the labels
 * are refreshed and setData loads the community's buildings. From there GetRoom fills the room
 * lists for the picked building, and SetRoom copies the picked room into the model.
 * SearchHouseFunc checks every field in order, builds a request and opens the apply page with the
 * result.
 */
using Acr.UserDialogs;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Pages.ClientSource;
using FenviVex.Pages.HouseApply;
using FenviVex.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseApply
{
    public class HouseApplyPageModel : BasePageModel
    {
        
        /// <summary>
        /// Working model shared with the child pages. ReverseInit replaces it with the returned
        /// object, and GoPropertyModel replaces it with a fresh one before navigating.
        /// </summary>
        private HouseApplyModel addHouseApplyModel;
        /// <summary>
        /// 添加房源申请数据模型
        /// </summary>
        public HouseApplyModel AddHouseApplyModel
        {
            get { return addHouseApplyModel; }
            set
            {
                if (object.Equals(addHouseApplyModel, value))
                    return;
                addHouseApplyModel = value;
                RaisePropertyChanged(nameof(AddHouseApplyModel));
            }
        }

        /// <summary>
        /// Holds the last building list from GetBuilding. GetRoom reads each building's roomList
        /// from it by the same index as Building, so it has to stay in step with that collection.
        /// </summary>
        public BuildingDto _result = null;

        /// <summary>
        /// Set from the constructor argument and used by setData and SearchHouseFunc.
        /// </summary>
        public IHouseSourceService _houseService;

        private Command searchHouseCommand;

        /// <summary>
        /// 搜索按钮点击命令
        /// </summary>
        public Command SearchHouseCommand
        {
            get { return searchHouseCommand; }
            set
            {
                if (object.Equals(searchHouseCommand, value))
                    return;
                searchHouseCommand = value;
                RaisePropertyChanged(nameof(SearchHouseCommand));
            }
        }

        /// <summary>
        /// Backs the property type label. It holds a placeholder until ReverseInit maps the
        /// returned type to a label.
        /// </summary>
        private string _typeStr;

        /// <summary>
        /// 物业类型分类
        /// </summary>
        public string typeStr
        {
            get
            {
                return _typeStr;
            }
            set
            {
                if (string.Equals(_typeStr, value))
                    return;
                _typeStr = value;
                RaisePropertyChanged(nameof(typeStr));
            }
        }

        private Color _typeColor;

        /// <summary>
        /// 物业类型分类颜色
        /// </summary>
        public Color typeColor
        {
            get
            {
                return _typeColor;
            }
            set
            {
                if (Equals(_typeColor, value))
                    return;
                _typeColor = value;
                RaisePropertyChanged(nameof(typeColor));
            }
        }

        /// <summary>
        /// Backs the community label. ReverseInit sets it to the community name, and
        /// SearchHouseFunc copies it into the response as villageName before opening the apply
        /// page.
        /// </summary>
        private string _villageStr;

        /// <summary>
        /// 小区名分类
        /// </summary>
        public string villageStr
        {
            get
            {
                return _villageStr;
            }
            set
            {
                if (string.Equals(_villageStr, value))
                    return;
                _villageStr = value;
                RaisePropertyChanged(nameof(villageStr));
            }
        }

        private Color _villageColor;
        /// <summary>
        /// 小区颜色
        /// </summary>
        public Color villageColor
        {
            get
            {
                return _villageColor;
            }
            set
            {
                if (Equals(_villageColor, value))
                    return;
                _villageColor = value;
                RaisePropertyChanged(nameof(villageColor));
            }
        }

        /// <summary>
        /// Backs the building label. In the code shown it is set only to its placeholder, by the
        /// constructor and by GoPropertyModel.
        /// </summary>
        private string _buildStandStr;
        public string buildStandStr
        {
            get
            {
                return _buildStandStr;
            }
            set
            {
                if (string.Equals(_buildStandStr, value))
                    return;
                _buildStandStr = value;
                RaisePropertyChanged(nameof(buildStandStr));
            }
        }

        private Color _buildStandColor;
        public Color buildStandColor
        {
            get
            {
                return _buildStandColor;
            }
            set
            {
                if (Equals(_buildStandColor, value))
                    return;
                _buildStandColor = value;
                RaisePropertyChanged(nameof(buildStandColor));
            }
        }

        private string _roomNumberStr;
        /// <summary>
        /// 房号分类
        /// </summary>
        public string roomNumberStr
        {
            get
            {
                return _roomNumberStr;
            }
            set
            {
                if (string.Equals(_roomNumberStr, value))
                    return;
                _roomNumberStr = value;
                RaisePropertyChanged(nameof(roomNumberStr));
            }
        }

        private Color _roomNumberColor;
        /// <summary>
        /// 房号颜色
        /// </summary>
        public Color roomNumberColor
        {
            get
            {
                return _roomNumberColor;
            }
            set
            {
                if (Equals(_roomNumberColor, value))
                    return;
                _roomNumberColor = value;
                RaisePropertyChanged(nameof(roomNumberColor));
            }
        }

        private string _tabLayout;
        public string FooterLabel
        {
            get { return _tabLayout; }
            set
            {
                if (string.Equals(_tabLayout, value))
                    return;
                _tabLayout = value;
                RaisePropertyChanged(nameof(FooterLabel));
            }
        }

        private ObservableCollection<int?> _CurrentFloor;
        public ObservableCollection<int?> CurrentFloor
        {
            get { return _CurrentFloor; }
            set
            {
                if (object.Equals(_CurrentFloor, value))
                    return;
                _CurrentFloor = value;
                RaisePropertyChanged(nameof(CurrentFloor));
            }
        }

        private bool _CurrentFloorEnabled;
        public bool CurrentFloorEnabled
        {
            get
            {
                return this._CurrentFloorEnabled;
            }
            set
            {
                if (_CurrentFloorEnabled == value)
                    return;
                _CurrentFloorEnabled = value;
                RaisePropertyChanged(nameof(CurrentFloorEnabled));
            }
        }

        private bool _TotalFloorEnabled;
        public bool TotalFloorEnabled
        {
            get
            {
                return this._TotalFloorEnabled;
            }
            set
            {
                if (_TotalFloorEnabled == value)
                    return;
                _TotalFloorEnabled = value;
                RaisePropertyChanged(nameof(TotalFloorEnabled));
            }
        }

        private ObservableCollection<int?> _TotalFloor;
        public ObservableCollection<int?> TotalFloor
        {
            get { return _TotalFloor; }
            set
            {
                if (object.Equals(_TotalFloor, value))
                    return;
                _TotalFloor = value;
                RaisePropertyChanged(nameof(TotalFloor));
            }
        }

        private ObservableCollection<string> _BuildingList;
        public ObservableCollection<string> BuildingList
        {
            get { return _BuildingList; }
            set
            {
                if (object.Equals(_BuildingList, value))
                    return;
                _BuildingList = value;
                RaisePropertyChanged(nameof(BuildingList));
            }
        }

        /// <summary>
        /// Holds the same buildings as BuildingList, in the same order. A picker index taken from
        /// BuildingList therefore selects the matching id and lockSubListFlag here.
        /// </summary>
        private ObservableCollection<ReturnBuding> _Building;

        public ObservableCollection<ReturnBuding> Building
        {
            get { return _Building; }
            set
            {
                if (object.Equals(_Building, value))
                    return;
                _Building = value;
                RaisePropertyChanged(nameof(Building));
            }
        }

        /// <summary>
        /// Switches between picking a building from a list and typing its name. The setter also
        /// raises a change for BuildingInputVisible, because that property is computed from this
        /// one and has no setter of its own to raise it.
        /// </summary>
        private bool _BuildingPickerVisible;

        public bool BuildingPickerVisible
        {
            get { return _BuildingPickerVisible; }
            set
            {
                if (_BuildingPickerVisible == value)
                    return;
                _BuildingPickerVisible = value;
                RaisePropertyChanged("BuildingInputVisible");
                RaisePropertyChanged(nameof(BuildingPickerVisible));
            }
        }

        /// <summary>
        /// Always the opposite of BuildingPickerVisible, so only one of the building picker and the
        /// typed input is shown at a time.
        /// </summary>
        public bool BuildingInputVisible
        {
            get
            {
                return !this.BuildingPickerVisible;
            }
        }

        /// <summary>
        /// Building name typed by hand. SearchHouseFunc accepts either this name or a picked
        /// buildingID.
        /// </summary>
        private string _BuildingName;

        public string BuildingName
        {
            get { return _BuildingName; }
            set
            {
                if (string.Equals(_BuildingName, value))
                    return;
                _BuildingName = value;
                RaisePropertyChanged(nameof(BuildingName));
            }
        }

        /// <summary>
        /// Set to false by p1 once the property type and the community are both set, and by setData
        /// after buildings load or when entry falls back to typing. p1 sets it back to true if
        /// either value is missing.
        /// </summary>
        private bool _pv1;
        public bool pv1
        {
            get
            {
                return _pv1;
            }
            set
            {
                if (_pv1 == value)
                    return;
                _pv1 = value;
                RaisePropertyChanged(nameof(pv1));
            }
        }

        /// <summary>
        /// Same rule as pv1, except that p2 also requires a building. GetRoom sets it to false when
        /// the chosen building has rooms.
        /// </summary>
        private bool _pv2;
        public bool pv2
        {
            get
            {
                return _pv2;
            }
            set
            {
                if (_pv2 == value)
                    return;
                _pv2 = value;
                RaisePropertyChanged(nameof(pv2));
            }
        }


        /// <summary>
        /// Holds the room names shown in the picker, in the same order as the Room collection, so
        /// RoomIndex selects the matching entry there.
        /// </summary>
        private ObservableCollection<string> _RoomList;
        public ObservableCollection<string> RoomList
        {
            get { return _RoomList; }
            set
            {
                if (object.Equals(_RoomList, value))
                    return;
                _RoomList = value;
                RaisePropertyChanged(nameof(RoomList));
            }
        }

        /// <summary>
        /// Index of the chosen room. SetRoom treats -1 as no selection, which is the value a
        /// Xamarin.Forms Picker reports when nothing is selected.
        /// </summary>
        private int _RoomIndex;
        public int RoomIndex
        {
            get { return this._RoomIndex; }
            set
            {
                if (_RoomIndex == value)
                    return;
                _RoomIndex = value;
                RaisePropertyChanged(nameof(RoomIndex));
            }
        }

        private ObservableCollection<Room> _Room;
        public ObservableCollection<Room> Room
        {
            get { return _Room; }
            set
            {
                if (object.Equals(_Room, value))
                    return;
                _Room = value;
                RaisePropertyChanged(nameof(Room));
            }
        }

        /// <summary>
        /// Runs p1, which checks the prerequisites before the building picker is used.
        /// </summary>
        private Command _picker1;
        public Command picker1
        {
            get
            {
                return _picker1;
            }
            set
            {
                if (Equals(_picker1, value))
                    return;
                _picker1 = value;
                RaisePropertyChanged(nameof(picker1));
            }
        }

        /// <summary>
        /// Runs p2, which checks the prerequisites before the room picker is used.
        /// </summary>
        private Command _picker2;
        public Command picker2
        {
            get
            {
                return _picker2;
            }
            set
            {
                if (Equals(_picker2, value))
                    return;
                _picker2 = value;
                RaisePropertyChanged(nameof(picker2));
            }
        }


        /// <summary>
        /// GetRoom sets this from the chosen building's lockSubListFlag. As with the building flag,
        /// the setter also raises the change for RoomInputVisible.
        /// </summary>
        private bool _RoomPickerVisible;
        public bool RoomPickerVisible
        {
            get { return _RoomPickerVisible; }
            set
            {
                if (_RoomPickerVisible == value)
                    return;
                _RoomPickerVisible = value;
                RaisePropertyChanged("RoomInputVisible");
                RaisePropertyChanged(nameof(RoomPickerVisible));
            }
        }

        public bool RoomInputVisible
        {
            get
            {
                return !this.RoomPickerVisible;
            }
        }

        /// <summary>
        /// Room name typed by hand. SearchHouseFunc accepts either this name or a picked roomID.
        /// </summary>
        private string _RoomName;
        public string RoomName
        {
            get { return _RoomName; }
            set
            {
                if (string.Equals(_RoomName, value))
                    return;
                _RoomName = value;
                RaisePropertyChanged(nameof(RoomName));
            }
        }


        /// <summary>
        /// A new request is built on every valid search. GoPropertyModel and SearchHouseModel also
        /// replace it with an empty one.
        /// </summary>
        private ClientSource.CustomSearchHouse.CustomSearchHouseById _request;

        public ClientSource.CustomSearchHouse.CustomSearchHouseById request
        {
            get { return _request; }
            set
            {
                if (object.Equals(_request, value))
                    return;
                _request = value;
                RaisePropertyChanged(nameof(request));
            }
        }

        private int _currentSelectedIndex;

        public int CurrentSelectedIndex
        {
            get { return _currentSelectedIndex; }
            set
            {
                if (_currentSelectedIndex == value)
                    return;
                _currentSelectedIndex = value;
                RaisePropertyChanged(nameof(CurrentSelectedIndex));
            }
        }

        private int _TotalSelectedIndex;

        public int TotalSelectedIndex
        {
            get { return _TotalSelectedIndex; }
            set
            {
                if (_TotalSelectedIndex == value)
                    return;
                _TotalSelectedIndex = value;
                RaisePropertyChanged(nameof(TotalSelectedIndex));
            }
        }



        #region 监听事件

        /// <summary>
        /// Starts every label at its placeholder in LightGray and creates an empty model and empty
        /// collections. The model's HousePropertyModel, AddHouseModel, Room and CheckFiled are set
        /// here because later code reads them, for example AddHouseModel.realtyType, without
        /// checking for null.
        /// </summary>
        public HouseApplyPageModel(IHouseSourceService services)
        {
            RightIconVisible = true;
            SearchHouseCommand = new Command(SearchHouseFunc);
            typeStr = "请选择";
            villageStr = "请搜索";
            buildStandStr = "请选择";
            roomNumberStr = "请选择";
            typeColor = Color.LightGray;
            villageColor = Color.LightGray;
            buildStandColor = Color.LightGray;
            roomNumberColor = Color.LightGray;
            AddHouseApplyModel = new HouseApplyModel()
            {
                HousePropertyModel = new HousePropertyDto(),
                AddHouseModel = new AddHouse(),
                Room = new Room(),
                CheckFiled = new CheckFiledDto()
            };
            BuildingList = new ObservableCollection<string>();
            RoomList = new ObservableCollection<string>();
            Building = new ObservableCollection<ReturnBuding>();
            Room = new ObservableCollection<Room>();
            pv1 = true;
            pv2 = true;
            picker1 = new Command(p1);
            picker2 = new Command(p2);
            _houseService = services;

        }


        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="returnedData"></param>
        public override void ReverseInit(object returnedData)
        {
            // A null return is ignored and leaves the current state as it is. Any other value is
            // cast with as, so an object that is not a HouseApplyModel becomes null.
            if (returnedData != null)
            {
                AddHouseApplyModel = returnedData as HouseApplyModel;
                if (!string.IsNullOrEmpty(AddHouseApplyModel.AddHouseModel.communityName))
                {
                    villageStr = AddHouseApplyModel.AddHouseModel.communityName;
                    villageColor = Color.Black;
                    // setData is async void and is not awaited. The type switch below runs while
                    // the buildings are still loading.
                    setData();
                }
                else
                {
                    villageStr = "请选择";
                    villageColor = Color.LightGray;
                }
                // Maps the returned realtyType to a label. For example, 1202 shows 商铺, and 1201
                // shows 住宅 when useType is 0 and 别墅 otherwise.
                switch (AddHouseApplyModel.AddHouseModel.realtyType)
                {
                    case 1201:
                        typeColor = Color.Black;
                        if (AddHouseApplyModel.AddHouseModel.useType == 0)
                        {
                            typeStr = "住宅";
                        }
                        else
                        {
                            typeStr = "别墅";
                        }
                        break;
                    case 1202:
                        typeColor = Color.Black;
                        typeStr = "商铺";
                        break;
                    case 1203:
                        typeColor = Color.Black;
                        typeStr = "写字楼";
                        break;
                    // With no type chosen, the label goes back to its placeholder in LightGray.
                    case null:
                        typeStr = "请选择";
                        typeColor = Color.LightGray;
                        break;
                    // An unlisted type turns the label Black but keeps whatever text typeStr
                    // already had.
                    default:
                        typeColor = Color.Black;
                        break;
                }
            }
        }

        /// <summary>
        /// Checks, in order, that a property type and then a community are set. The first missing
        /// value gets a toast and keeps pv1 true.
        /// </summary>
        public void p1()
        {
            if (AddHouseApplyModel.AddHouseModel.realtyType == null)
            {
                ShowToactIndicator("请选择物业类型");
                pv1 = true;
                return;
            }
            if (AddHouseApplyModel.AddHouseModel.communityID == null)
            {
                ShowToactIndicator("请选择小区");
                pv1 = true;
                return;
            }
            pv1 = false;
        }

        /// <summary>
        /// Same checks as p1, followed by a third check that a building is chosen, so room
        /// selection waits until a building is picked.
        /// </summary>
        public void p2()
        {
            if (AddHouseApplyModel.AddHouseModel.realtyType == null)
            {
                ShowToactIndicator("请选择物业类型");
                pv2 = true;
                return;
            }
            if (AddHouseApplyModel.AddHouseModel.communityID == null)
            {
                ShowToactIndicator("请选择小区");
                pv2 = true;
                return;
            }
            if (AddHouseApplyModel.AddHouseModel.buildingID == null)
            {
                ShowToactIndicator("请选择栋座");
                pv2 = true;
                return;
            }
            pv2 = false;
        }


        
        /// <summary>
        /// Loads the buildings for the chosen community, but only when AddHouseModel.isLock is
        /// true. Otherwise the user has to type the building and room. It adds to BuildingList and
        /// Building without clearing them, so it relies on the empty collections created by the
        /// constructor, GoPropertyModel or SearchHouseModel to keep indexes aligned with _result.
        /// </summary>
        public async void setData()
        {
            if (AddHouseApplyModel.AddHouseModel.isLock)
            {
                // When the network check fails, nothing is loaded, but the selection is still
                // cleared at the end of the method.
                bool isinternet = await CheckNetWork(true);
                if (isinternet)
                {
                    // The loading indicator is disposed when the using block ends, so it closes as
                    // soon as GetBuilding returns.
                    using (ExtMethods.ShowLoading("加载中"))
                    {
                        _result = await _houseService.GetBuilding(AddHouseApplyModel.AddHouseModel.communityID);
                    }
                    if (_result != null)
                    {
                        // A null returnData gets a toast. A non-null returnData that is not IsOK
                        // falls through both branches and changes nothing.
                        if (_result.returnData == null)
                        {
                            ShowToactIndicator("暂无可选栋座,请检查楼盘信息是否正确");
                        }
                        else if (_result.returnData != null && _result.IsOK)
                        {
                            // Fills BuildingList and Building from the same index of returnData,
                            // which keeps all three aligned. Entry i of the picker corresponds to
                            // returnData[i] and Building[i].
                            for (int i = 0; i < _result.returnData.Count; i++)
                            {
                                BuildingList.Add(_result.returnData[i].buildingName);
                                Building.Add(new ReturnBuding()
                                {
                                    communityID = _result.returnData[i].communityID,
                                    buildingID = _result.returnData[i].buildingID,
                                    buildingName = _result.returnData[i].buildingName,
                                    lockSubListFlag = _result.returnData[i].lockSubListFlag
                                });
                            }
                            // An IsOK result with zero buildings takes the same path as an
                            // unlocked community: pickers hidden, typed entry enabled, and a
                            // toast.
                            if (BuildingList.Count > 0)
                            {
                                BuildingPickerVisible = true;
                                pv1 = false;
                            }
                            else
                            {
                                BuildingPickerVisible = false;
                                ShowToactIndicator("暂无可选栋座和房号,请手动录入");
                                pv1 = false;
                                pv2 = false;
                                RoomPickerVisible = false;
                            }
                        }
                    }
                }
            }
            else
            {
                BuildingPickerVisible = false;
                ShowToactIndicator("暂无可选栋座和房号,请手动录入");
                pv1 = false;
                pv2 = false;
                RoomPickerVisible = false;
            }
            
            // Runs on every path after loading or falling back. It clears any earlier building and
            // room, both the ids and the typed names, so nothing from a previous community carries
            // over into a search.
            AddHouseApplyModel.AddHouseModel.buildingID = null;
            AddHouseApplyModel.AddHouseModel.roomID = null;
            RoomName = null;
            BuildingName = null;

        }



        /// <summary>
        /// 搜索按钮
        /// </summary>
        public async void SearchHouseFunc()
        {
            // Checks the fields in order: type, community, building (id or typed name), and room
            // (id or typed name). The first missing one gets its own toast and stops the search.
            if (AddHouseApplyModel.AddHouseModel.realtyType != null)
            {
                if (AddHouseApplyModel.AddHouseModel.communityID != null)
                {
                    if (AddHouseApplyModel.AddHouseModel.buildingID != null || BuildingName != null)
                    {
                        if (AddHouseApplyModel.AddHouseModel.roomID != null || RoomName != null)
                        {
                            request = new ClientSource.CustomSearchHouse.CustomSearchHouseById();
                            List<int> ids = new List<int>();
                            // The community id is sent as a list with exactly one element.
                            ids.Add((int)AddHouseApplyModel.AddHouseModel.communityID);
                            List<int> list = ids;
                            request.communityIDs = list;
                            // Ids and names are each copied when present, so a request can carry a
                            // picked id, a typed name, or both.
                            if (AddHouseApplyModel.AddHouseModel.buildingID != null)
                            {
                                request.buildingID = (int)AddHouseApplyModel.AddHouseModel.buildingID;
                            }
                            if (AddHouseApplyModel.AddHouseModel.roomID != null)
                            {
                                request.roomID = (int)AddHouseApplyModel.AddHouseModel.roomID;
                            }
                            if (BuildingName != null)
                            {
                                request.buildingName = BuildingName;
                            }
                            if (RoomName != null)
                            {
                                request.roomName = RoomName;
                            }
                            // When both names are typed, the model's stored building and room ids
                            // are cleared. The request keeps the values already copied into it
                            // above.
                            if (RoomName != null && BuildingName != null)
                            {
                                AddHouseApplyModel.AddHouseModel.buildingID = null;
                                AddHouseApplyModel.AddHouseModel.roomID = null;
                            }
                            request.realtyType = (int)AddHouseApplyModel.AddHouseModel.realtyType;

                            // Every request is sent with hotRealty false and sortFlag true.
                            request.hotRealty = false;
                            request.sortFlag = true;

                            bool isinternet = await CheckNetWork(true);
                            if (isinternet)
                            {
                                var response = await _houseService.SearchHouseApply(request);
                                if (response.IsOK)
                                {
                                    // Only the first item of a non-empty result is examined. It
                                    // can lead to a toast or to the apply page.
                                    if (response.totalCount > 0)
                                    {
                                        if (response.items[0].strRealtyStatus != null)
                                        {
                                            // The status 流通 gets a toast. Any other non-null
                                            // status opens ApplyForHousePageModel with the whole
                                            // response, after villageName is set from the
                                            // community label.
                                            switch (response.items[0].strRealtyStatus)
                                            {
                                                case "流通":
                                                    await ShowToactIndicator("该房源已经是流通房源了");
                                                    break;
                                                default:
                                                    response.villageName = villageStr;
                                                    await CoreMethods.PushPageModel<ApplyForHousePageModel>(response, false, Animate);
                                                    break;
                                            }
                                        }
                                        else if (response.items[0].errorMsg != null)
                                        {
                                            await ShowToactIndicator(response.items[0].errorMsg);
                                        }
                                    }
                                    else
                                    {
                                        await ShowToactIndicator("暂无相关房源数据，请查看相关参数是否正确");
                                    }
                                }
                                else
                                {
                                    await ShowToactIndicator("暂无相关房源数据，请查看相关参数是否正确");
                                }
                            }
                        }
                        else
                        {
                            await ShowToactIndicator("请选择或输入房源的房号！");
                        }
                    }
                    else
                    {
                        await ShowToactIndicator("请选择或输入房源的栋座！");
                    }
                }
                else
                {
                    await ShowToactIndicator("请选择房源的小区！");
                }
            }
            else
            {
                await ShowToactIndicator("请选择房源的物业类型！");
            }
        }

        /// <summary>
        /// Records an analytics event and then opens the application history page. The push is not
        /// awaited.
        /// </summary>
        public void HouseApplyRecordFunc()
        {
            UmengAnalytics.TrackEvent("房源申请-历史记录", null);
            CoreMethods.PushPageModel<HouseApplyRecordPageModel>(Animate); 
        }



        /// <summary>
        /// Puts the page back into the state the constructor creates. It also clears the request
        /// and the typed names, then opens the property type page with the fresh model. Pickers
        /// left visible from an earlier community are not reset here.
        /// </summary>
        public void GoPropertyModel()
        {
            typeStr = "请选择";
            villageStr = "请搜索";
            buildStandStr = "请选择";
            roomNumberStr = "请选择";
            typeColor = Color.LightGray;
            villageColor = Color.LightGray;
            buildStandColor = Color.LightGray;
            roomNumberColor = Color.LightGray;
            AddHouseApplyModel = new HouseApplyModel()
            {
                HousePropertyModel = new HousePropertyDto(),
                AddHouseModel = new AddHouse(),
                Room = new Room(),
                CheckFiled = new CheckFiledDto()
            };
            BuildingList = new ObservableCollection<string>();
            RoomList = new ObservableCollection<string>();
            Building = new ObservableCollection<ReturnBuding>();
            Room = new ObservableCollection<Room>();
            request = new ClientSource.CustomSearchHouse.CustomSearchHouseById();
            RoomName = null;
            BuildingName = null;
            pv1 = true;
            pv2 = true;
            // The fresh model is passed to the next page, and ReverseInit expects a
            // HouseApplyModel like it to come back.
            CoreMethods.PushPageModel<HouseApplyPropertyPageModel>(AddHouseApplyModel, false, Animate);
        }

        /// <summary>
        /// Opens the community search page, but only after a property type is chosen. The rest of
        /// AddHouseModel is kept and passed on with the model.
        /// </summary>
        public void SearchHouseModel()
        {
            if (AddHouseApplyModel.AddHouseModel.realtyType == null)
            {
                ShowToactIndicator("请选择物业类型");
                return;
            }
            // Room and CheckFiled are replaced twice in this method, before and after the
            // collections are reset. The result is the same as doing it once.
            AddHouseApplyModel.Room = new Room();
            AddHouseApplyModel.CheckFiled = new CheckFiledDto();
            this.BuildingList = new ObservableCollection<string>();
            this.RoomList = new ObservableCollection<string>();
            this.Building = new ObservableCollection<ReturnBuding>();
            this.Room = new ObservableCollection<Room>();
            AddHouseApplyModel.Room = new Room();
            AddHouseApplyModel.CheckFiled = new CheckFiledDto();
            RoomName = null;
            BuildingName = null;
            request = new ClientSource.CustomSearchHouse.CustomSearchHouseById();
            pv1 = true;
            pv2 = true;
            CoreMethods.PushPageModel<HouseApplySearchPageModel>(AddHouseApplyModel, false, Animate);
        }



        /// <summary>
        /// Handles a building chosen in the picker. index must be a valid position in Building and
        /// in _result.returnData; -1 or a stale index would fail here.
        /// </summary>
        public void GetRoom(int index)
        {
            // The building id and name go into the model, so a later search sends the picked id.
            int BuildingID = Building[index].buildingID;
            AddHouseApplyModel.AddHouseModel.buildingID = BuildingID;
            AddHouseApplyModel.AddHouseModel.buildingName = Building[index].buildingName;
            // Rooms are read from _result rather than from Building, because Building keeps only
            // the id, the name and lockSubListFlag for each building.
            var model = _result.returnData[index].roomList;
            // The building's lockSubListFlag decides the room input. When it is true, rooms are
            // picked from a list; when false, the room name is typed.
            RoomPickerVisible = Building[index].lockSubListFlag;
            // Any room chosen for an earlier building is cleared before the room lists are
            // rebuilt.
            AddHouseApplyModel.AddHouseModel.roomID = null;
            AddHouseApplyModel.AddHouseModel.roomName = "";
            RoomList.Clear();
            Room.Clear();
            // pv2 is set to false only when the building has at least one room. For a building
            // with no rooms, pv2 keeps its previous value.
            if (model.Count > 0)
            {
                pv2 = false;
            }
            // Fills RoomList and Room in the same order, so the picker's RoomIndex selects the
            // matching Room in SetRoom.
            foreach (var item in model)
            {
                RoomList.Add(item.roomName);
                Room.Add(new Room()
                {
                    roomID = item.roomID,
                    roomName = item.roomName,
                    buildingID = item.buildingID,
                    floorNum = item.floorNum,
                    floorName = item.floorName,
                    pinyin = item.pinyin,
                    isAreaLocked = item.isAreaLocked,
                    isFloorLocked = item.isFloorLocked,
                    isTypeLocked = item.isTypeLocked
                });
            }
        }

        /// <summary>
        /// Copies the chosen room's id, name and floor name into AddHouseModel, and stores the Room
        /// object itself on the model. A RoomIndex of -1 leaves the model unchanged.
        /// </summary>
        public void SetRoom()
        {
            if (RoomIndex!=-1)
            {
                AddHouseApplyModel.AddHouseModel.roomID = Room[RoomIndex].roomID;
                AddHouseApplyModel.AddHouseModel.roomName = Room[RoomIndex].roomName;
                AddHouseApplyModel.AddHouseModel.floorName = Room[RoomIndex].floorName;
                AddHouseApplyModel.Room = Room[RoomIndex];
            }
        }
        #endregion


    }
}
