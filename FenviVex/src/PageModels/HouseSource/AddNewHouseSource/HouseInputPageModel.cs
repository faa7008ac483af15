/*
 * Drives the step of adding a house source where the user picks or types a building and a room,
 * chooses floors and a trade type, and then passes a duplicate check before moving on. Init takes
 * the shared AddHouseSourceModel and fills the header fields. When the community is locked, Init
 * also loads the required-field rules and the building list from IHouseSourceService. The view
 * calls GetRoom when a building is chosen and SetRoom when a room is chosen; both write into the
 * shared model and switch picker visibility and floor locking. NextPage validates the input, asks
 * the service whether the house already exists, and then either offers the existing record or
 * pushes the next page, chosen by realtyType, with the same model.
 */
using System;
using System.Collections.ObjectModel;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using Xamarin.Forms;

using FenviVex.Services;
using FenviVex.Common;


namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
	public class HouseInputPageModel : BasePageModel
	{
		private string _projectPosition;
		private string _projectName;
		private string _projectAddress;

		private Command _nextCommand;

		private bool _checked1;
		private bool _checked2;
		private bool _checked3;

		private Command _checked3Command;
		private Command _checked2Command;
		private Command _checked1Command;
		private string _footerLabel;
		/// <summary>
		/// Floor choices for the current-floor picker: -5 to -1, then 1 to 100, giving 105 entries,
		/// filled once in the constructor.
		/// </summary>
		private ObservableCollection<int?> _currentFloor;
		private bool _currentFloorEnabled;
		private bool _totalFloorEnabled;
		/// <summary>
		/// Total-floor choices 1 to 100, filled in the same constructor loop as the positive
		/// current floors.
		/// </summary>
		private ObservableCollection<int?> _totalFloor;

		/// <summary>
		/// BuildingList holds the names the picker shows, and Building holds the matching records
		/// at the same index.
		/// </summary>
		private ObservableCollection<string> _buildingList;
		private ObservableCollection<ReturnBuding> _building;

		private bool _buildingPickerVisible;
		private string _buildingName;
		/// <summary>
		/// RoomList and Room are kept in step the same way, so a picker index maps to the Room
		/// record at that index.
		/// </summary>
		private ObservableCollection<string> _roomList;
		private int _roomIndex;
		private ObservableCollection<Room> _room;
		private bool _roomPickerVisible;
		private string _roomName;

		/// <summary>
		/// These are positions in CurrentFloor and TotalFloor, not floor values.
		/// </summary>
		private int _currentSelectedIndex;
		private int _totalSelectedIndex;
		public string ProjectPosition
		{
			get { return _projectPosition; }
			set
			{
				if (string.Equals(_projectPosition, value)) return;
				_projectPosition = value;
				RaisePropertyChanged("ProjectPosition");
			}
		}

		public string ProjectName
		{
			get { return _projectName; }
			set
			{
				if (string.Equals(_projectName, value)) return;
				_projectName = value;
				RaisePropertyChanged("ProjectName");
			}
		}

		public string ProjectAddress
		{
			get { return _projectAddress; }
			set
			{
				if (string.Equals(_projectAddress, value)) return;
				_projectAddress = value;
				RaisePropertyChanged("ProjectAddress");
			}
		}



		public Command NextCommand
		{
			get { return _nextCommand; }
			set
			{
				if (object.Equals(_nextCommand, value)) return;
				_nextCommand = value;
				RaisePropertyChanged("NextCommand");
			}
		}

		public bool Checked1
		{
			get { return _checked1; }
			set
			{
				if (_checked1 == value) return;
				_checked1 = value;
				RaisePropertyChanged("Checked1");
			}
		}

		public bool Checked2
		{
			get { return _checked2; }
			set
			{
				if (_checked2 == value) return;
				_checked2 = value;
				RaisePropertyChanged("Checked2");
			}
		}

		public bool Checked3
		{
			get { return _checked3; }
			set
			{
				if (_checked3 == value) return;
				_checked3 = value;
				RaisePropertyChanged("Checked3");
			}
		}

		public Command Checked3Command
		{
			get { return _checked3Command; }
			set
			{
				if (object.Equals(_checked3Command, value)) return;
				_checked3Command = value;
				RaisePropertyChanged("Checked3Command");
			}
		}

		public Command Checked2Command
		{
			get { return _checked2Command; }
			set
			{
				if (object.Equals(_checked2Command, value)) return;
				_checked2Command = value;
				RaisePropertyChanged("Checked2Command");
			}
		}

		public Command Checked1Command
		{
			get { return _checked1Command; }
			set
			{
				if (object.Equals(_checked1Command, value)) return;
				_checked1Command = value;
				RaisePropertyChanged("Checked1Command");
			}
		}

		public string FooterLabel
		{
			get { return _footerLabel; }
			set
			{
				if (string.Equals(_footerLabel, value)) return;
				_footerLabel = value;
				RaisePropertyChanged("FooterLabel");
			}
		}

		public ObservableCollection<int?> CurrentFloor
		{
			get { return _currentFloor; }
			set
			{

				if (object.Equals(_currentFloor, value)) return;
				_currentFloor = value;
				RaisePropertyChanged("CurrentFloor");
			}
		}

		public bool CurrentFloorEnabled
		{
			get { return _currentFloorEnabled; }
			set
			{
				if (_currentFloorEnabled == value) return;
				_currentFloorEnabled = value;
				RaisePropertyChanged("CurrentFloorEnabled");
			}
		}

		public bool TotalFloorEnabled
		{
			get { return _totalFloorEnabled; }
			set
			{
				if (_totalFloorEnabled == value) return;
				_totalFloorEnabled = value;
				RaisePropertyChanged("TotalFloorEnabled");
			}
		}

		public ObservableCollection<int?> TotalFloor
		{
			get { return _totalFloor; }
			set
			{

				if (object.Equals(_totalFloor, value)) return;
				_totalFloor = value;
				RaisePropertyChanged("TotalFloor");
			}
		}

		public ObservableCollection<string> BuildingList
		{
			get { return _buildingList; }
			set
			{

				if (object.Equals(_buildingList, value)) return;
				_buildingList = value;
				RaisePropertyChanged("BuildingList");
			}
		}

		public ObservableCollection<ReturnBuding> Building
		{
			get { return _building; }
			set
			{

				if (object.Equals(_building, value)) return;
				_building = value;
				RaisePropertyChanged("Building");
			}
		}

		public bool BuildingPickerVisible
		{
			get { return _buildingPickerVisible; }
			set
			{
				if (_buildingPickerVisible == value) return;
				_buildingPickerVisible = value;
				// The derived BuildingInputVisible has no setter, so it is raised here or bindings
				// would keep its old value.
				RaisePropertyChanged("BuildingInputVisible");
				RaisePropertyChanged("BuildingPickerVisible");
			}
		}
		/// <summary>
		/// True when the building is typed by hand instead of picked.
		/// </summary>
		public bool BuildingInputVisible
		{
			get { return !_buildingPickerVisible; }

		}
		public string BuildingName
		{
			get { return _buildingName; }
			set
			{
				if (string.Equals(_buildingName, value)) return;
				_buildingName = value;
				RaisePropertyChanged("BuildingName");
			}
		}


		public ObservableCollection<string> RoomList
		{
			get { return _roomList; }
			set
			{
				if (object.Equals(_roomList, value)) return;
				_roomList = value;
				RaisePropertyChanged("RoomList");
			}
		}
		public int RoomIndex
		{
			get { return _roomIndex; }
			set
			{
				if (_roomIndex == value) return;
				_roomIndex = value;
				RaisePropertyChanged("RoomIndex");
			}
		}

		public ObservableCollection<Room> Room
		{
			get { return _room; }
			set
			{
				if (object.Equals(_room, value)) return;
				_room = value;
				RaisePropertyChanged("Room");
			}
		}

		public bool RoomPickerVisible
		{
			get { return _roomPickerVisible; }
			set
			{
				if (_roomPickerVisible == value) return;
				_roomPickerVisible = value;
				RaisePropertyChanged("RoomInputVisible");
				RaisePropertyChanged("RoomPickerVisible");
			}
		}
		public bool RoomInputVisible
		{
			get { return !_roomPickerVisible; }
		}
		public string RoomName
		{
			get { return _roomName; }
			set
			{
				if (string.Equals(_roomName, value)) return;
				_roomName = value;
				RaisePropertyChanged("RoomName");
			}
		}
		public int CurrentSelectedIndex
		{
			get { return _currentSelectedIndex; }
			set
			{
				if (_currentSelectedIndex == value) return;
				_currentSelectedIndex = value;
				RaisePropertyChanged("CurrentSelectedIndex");
			}
		}

		public int TotalSelectedIndex
		{
			get { return _totalSelectedIndex; }
			set
			{
				if (_totalSelectedIndex == value) return;
				_totalSelectedIndex = value;
				RaisePropertyChanged("TotalSelectedIndex");
			}
		}
		/// <summary>
		/// The model shared across the add-house pages; it is null until Init receives data and is
		/// changed by every command here.
		/// </summary>
		AddHouseSourceModel _houseSource;
		IHouseSourceService _houseService;

		/// <summary>
		/// Building response kept from Init so GetRoom can read each building's rooms by the same
		/// index used for Building.
		/// </summary>
		BuildingDto _result;
		public HouseInputPageModel(IHouseSourceService services)
		{

			CurrentFloorEnabled = true;
			TotalFloorEnabled = true;
			_houseService = services;
			// Index 5 of CurrentFloor is floor 1 because the five basement entries come first;
			// index 0 of TotalFloor is 1.
			CurrentSelectedIndex = 5;
			TotalSelectedIndex = 0;
			// Checked1 starts selected, which agrees with the tradeType of 1 that Init writes.
			Checked1 = true;
			Checked2 = false;
			Checked3 = false;
			Checked3Command = new Command(Checked3Selected);
			Checked1Command = new Command(Checked1Selected);
			Checked2Command = new Command(Checked2Selected);
			NextCommand = new Command(NextPage);
			CurrentFloor = new ObservableCollection<int?>();
			TotalFloor = new ObservableCollection<int?>();
			BuildingList = new ObservableCollection<string>();
			RoomList = new ObservableCollection<string>();
			Building = new ObservableCollection<ReturnBuding>();
			Room = new ObservableCollection<Room>();
			// Basement floors go first so that the loop below appends 1 to 100 to both lists,
			// leaving CurrentFloor with 105 entries and TotalFloor with 100.
			CurrentFloor.Add(-5);
			CurrentFloor.Add(-4);
			CurrentFloor.Add(-3);
			CurrentFloor.Add(-2);
			CurrentFloor.Add(-1);

			for (int i = 1; i <= 100; i++)
			{
				CurrentFloor.Add(i);
				TotalFloor.Add(i);
			}
		}

		/// <summary>
		/// Being async void, it returns to its caller at the first await, so the building list
		/// fills in after the page is shown.
		/// </summary>
		public override async void Init(object initData)
		{

			base.Init(initData);
			if (initData != null)
			{
				_houseSource = initData as AddHouseSourceModel;

				// isLock chooses picker mode; in picker mode RoomPickerVisible stays unchanged
				// until GetRoom sets it for the chosen building.
				if (_houseSource.AddHouseModel.isLock)
				{
					BuildingPickerVisible = true;
				}
				else
				{

					ShowToactIndicator("暂无可选栋座,请手动录入");
					BuildingPickerVisible = false;
					RoomPickerVisible = false;

				}
				// Matches the Checked1 radio that the constructor selects.
				_houseSource.AddHouseModel.tradeType = 1;

				ProjectPosition = $"{_houseSource.AddHouseModel.districtName}-{_houseSource.AddHouseModel.areaName}";
				ProjectName = _houseSource.AddHouseModel.communityName;
				ProjectAddress = _houseSource.Address;


				if (_houseSource.AddHouseModel.isLock)
				{
					// Nothing is loaded when the network check fails, so the building picker stays
					// empty.
					bool result = await CheckNetWork(true);
					if (result)
					{
						// The loading indicator is disposed after both service calls finish,
						// before the result is examined.
						using (ExtMethods.ShowLoading("加载中"))
						{
							var fileds = await _houseService.CheckAddFiled(_houseSource.AddHouseModel.realtyType);
							// The required-field rules are stored on the shared model for CheckAdd
							// to read later.
							_houseSource.CheckFiled = fileds;
							_result = await _houseService.GetBuilding(_houseSource.AddHouseModel.communityID);
						}

						if (_result != null)
						{
							if (_result.returnData == null)
							{
								ShowToactIndicator("暂无可选栋座,请检查楼盘信息是否正确");
							}
							else
							{
								if (_result.returnData != null && _result.IsOK)
								{
									// Name and record are added in the same order, so picker index
									// i maps to Building[i] and to _result.returnData[i].
									foreach (var j in _result.returnData)
									{
										BuildingList.Add(j.buildingName);
										Building.Add(new ReturnBuding()
										{
											communityID = j.communityID,
											buildingID = j.buildingID,
											buildingName = j.buildingName,
											lockSubListFlag = j.lockSubListFlag
										});
									}
								}
							}
						}
					}

				}
			}

		}
		/// <summary>
		/// Each radio command sets its own flag, clears the other two, and writes tradeType:
		/// Checked1 gives 1, Checked2 gives 0, Checked3 gives 2.
		/// </summary>
		private void Checked3Selected(object obj)
		{
			Checked3 = true;
			Checked2 = false;
			Checked1 = false;
			_houseSource.AddHouseModel.tradeType = 2;
		}
		private void Checked2Selected(object obj)
		{
			Checked2 = true;
			Checked3 = false;
			Checked1 = false;
			_houseSource.AddHouseModel.tradeType = 0;
		}

		private void Checked1Selected(object obj)
		{
			Checked1 = true;
			Checked2 = false;
			Checked3 = false;
			_houseSource.AddHouseModel.tradeType = 1;
		}

		/// <summary>
		/// Each failed input check shows an alert and returns without awaiting it; the network is
		/// checked only after all local input passes.
		/// </summary>
		async void NextPage(object obj)
		{
			// Set once the typed names and the floors are copied into the model. Its result only
			// gates navigation when the duplicate check returns "0".
			bool checkResukt;
			CheckHouse parm = new CheckHouse();
			parm.realtyType = _houseSource.AddHouseModel.realtyType;
			int? index;
			// Picker mode relies on GetRoom having stored buildingID; a null id means no building
			// was chosen yet.
			if (BuildingPickerVisible)
			{
				index = _houseSource.AddHouseModel.buildingID;
				if (index != null)
				{
					parm.buildingID = _houseSource.AddHouseModel.buildingID;
					parm.buildingName = _houseSource.AddHouseModel.buildingName;
				}
				else
				{
					CoreMethods.DisplayAlert("", "请输入栋座号", "确定");
					return;
				}
			}
			else
			{
				if (string.IsNullOrEmpty(BuildingName))
				{
					CoreMethods.DisplayAlert("", "请输入栋座号", "确定");
					return;
				}
				// The length limit is measured on the trimmed text, but the untrimmed name is what
				// gets stored.
				if (BuildingName.Trim().Length > 80)
				{
					CoreMethods.DisplayAlert("", "栋座号长度不得超过80", "确定");
					return;
				}
				parm.buildingName = BuildingName;
				_houseSource.AddHouseModel.buildingName = BuildingName;
			}

			// Same pattern for the room; GetRoom sets picker visibility per building from
			// lockSubListFlag.
			if (RoomPickerVisible)
			{
				index = _houseSource.AddHouseModel.roomID;
				if (index != null)
				{
					parm.roomID = _houseSource.AddHouseModel.roomID;
					parm.roomName = _houseSource.AddHouseModel.roomName;
				}
				else
				{
					CoreMethods.DisplayAlert("", "请输入房间号", "确定");
					return;
				}
			}
			else
			{
				if (string.IsNullOrEmpty(RoomName))
				{
					CoreMethods.DisplayAlert("", "请输入房间号", "确定");
					return;
				}
				// Typed room names are limited to 10 characters after trimming.
				if (RoomName.Trim().Length > 10)
				{
					CoreMethods.DisplayAlert("", "房间号长度不得超过80", "确定");
					return;
				}
				parm.roomName = RoomName;
				_houseSource.AddHouseModel.roomName = RoomName;
			}
			bool network = await CheckNetWork(true);
			if (!network) return;

			// returnData is compared as text: "-1" is an existing non-circulating house, "0" lets
			// the add continue, "1" does nothing, and any other non-empty value is parsed below as
			// the existing house's id.
			var check = await _houseService.CheckHouseSource(parm);
			if (check != null && check.returnData != null)
			{

				if (check.returnData.ToString() == "-1")
				{
					CoreMethods.DisplayAlert("", "该房源已录入,且为非流通房源,请到sis系统中进行查询", "确认");
				}
				else if (check.returnData.ToString() != "0" && check.returnData.ToString() != "1" && !string.IsNullOrEmpty(check.returnData.ToString()))
				{
					var confrim = await CoreMethods.DisplayAlert("", "该房源已录入，是否查询该房源?", "确定",
								"取消");
					if (confrim)
					{
						// A tradeType of 0 opens the lease detail page, while 1 or 2 opens the
						// second-hand page; either page receives only the realty id, with
						// HasDetail false.
						if (_houseSource.AddHouseModel.tradeType == 0)
						{
							SecondHandHouse parms = new SecondHandHouse();
							parms.RealtyID = int.Parse(check.returnData.ToString());
							HouseDetailInput input = new HouseDetailInput();
							input.HasDetail = false;
							input.SimpleDetail = parms;

							CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input, false, Animate);
						}
						else
						{
							SecondHandHouse parms = new SecondHandHouse();
							parms.RealtyID = int.Parse(check.returnData.ToString());
							HouseDetailInput input = new HouseDetailInput();
							input.HasDetail = false;
							input.SimpleDetail = parms;
							CoreMethods.PushPageModel<SecondHandDetailPageModel>(input, false, Animate);
						}
					}
				}
				else if (check.returnData.ToString() == "0")
				{
					// Floors are read from the picker positions; for example, index 5 gives "1"
					// and TotalSelectedIndex 0 gives 1.
					_houseSource.AddHouseModel.floorNum = CurrentFloor[CurrentSelectedIndex].ToString();
					_houseSource.AddHouseModel.floorsTotal = int.Parse(TotalFloor[TotalSelectedIndex].ToString());
					checkResukt = CheckAdd();
					if (checkResukt)
					{
						// Any realtyType other than 1201, 1202 or 1203 leaves the user on this
						// page.
						switch (_houseSource.AddHouseModel.realtyType)
						{
							case 1201:
								CoreMethods.PushPageModel<DecorationPageModel>(_houseSource, false, Animate);
								break;
							case 1202:
								CoreMethods.PushPageModel<ShopTradePageModel>(_houseSource, false, Animate);
								break;
							case 1203:
								CoreMethods.PushPageModel<ShopPropertyPageModel>(_houseSource, false, Animate);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Uses the rules loaded in Init and checks floorsTotal, then buildingName, then roomName;
		/// the first field flagged as required decides the result and later flags are not
		/// consulted. Having no rule data passes.
		/// </summary>
		private bool CheckAdd()
		{
			AddHouse houseSource = _houseSource.AddHouseModel;

			var filedSource = _houseSource.CheckFiled.returnData;
			if (filedSource != null)
			{
				if (filedSource.floorsTotal.isRequired == true)
				{
					if (houseSource.floorsTotal == null)
					{
						CoreMethods.DisplayAlert("", "总楼层是必填项", "确定");
						return false;
					}
					return true;

				}
				if (filedSource.buildingName.isRequired == true)
				{
					if (String.IsNullOrEmpty(houseSource.buildingName))
					{
						CoreMethods.DisplayAlert("", "栋座号是必填项", "确定");
						return false;
					}
					return true;

				}
				if (filedSource.roomName.isRequired == true)
				{
					if (String.IsNullOrEmpty(houseSource.roomName))
					{
						CoreMethods.DisplayAlert("", "房间号是必填项", "确定");
						return false;
					}
					return true;
				}

			}
			return true;
		}

		/// <summary>
		/// Takes the picker index of the chosen building, which must be valid for both Building and
		/// _result.returnData; it returns silently when no building data was loaded.
		/// </summary>
		public void GetRoom(int index)
		{
			if (_result == null) return;
			if (_result.returnData == null) return;
			if (_result.returnData.Count <= 0) return;
			if (Building == null) return;
			if (Building.Count <= 0) return;




			{

				int buildingID = Building[index].buildingID;
				_houseSource.AddHouseModel.buildingID = buildingID;
				_houseSource.AddHouseModel.buildingName = Building[index].buildingName;

				var items = _result.returnData[index].roomList;

				// lockSubListFlag decides whether the room is picked from a list or typed.
				RoomPickerVisible = Building[index].lockSubListFlag;

				// A new building clears the earlier room choice and unlocks the floors, since a
				// floor lock set by SetRoom belongs to the previous building's room.
				_houseSource.AddHouseModel.roomID = null;
				_houseSource.AddHouseModel.roomName = "";
				TotalFloorEnabled = true;
				CurrentFloorEnabled = true;
				// Both lists are cleared and rebuilt in the same order so that RoomIndex maps to
				// the right Room entry.
				RoomList.Clear();
				Room.Clear();
				foreach (var j in items)
				{
					RoomList.Add(j.roomName);
					Room.Add(new Room()
					{
						roomID = j.roomID,
						roomName = j.roomName,
						toiletNum = j.toiletNum,
						buildingID = j.buildingID,
						floorNum = j.floorNum,
						floorName = j.floorName,
						totalFloor = j.totalFloor,
						pinyin = j.pinyin,
						roomNum = j.roomNum,
						livingRoomNum = j.livingRoomNum,
						constructionArea = j.constructionArea,
						isAreaLocked = j.isAreaLocked,
						isFloorLocked = j.isFloorLocked,
						isTypeLocked = j.isTypeLocked,

					});
				}
			}
		}

		/// <summary>
		/// Reads the RoomIndex set by the picker binding; -1 means no room is chosen and leaves the
		/// model unchanged.
		/// </summary>
		public void SetRoom()
		{
			if (RoomIndex != -1)
			{

				{



					// Copies the chosen room's id, name and floor name into the shared model that
					// NextPage checks and passes on.
					_houseSource.AddHouseModel.roomID = Room[RoomIndex].roomID;
					_houseSource.AddHouseModel.roomName = Room[RoomIndex].roomName;
					_houseSource.AddHouseModel.floorName = Room[RoomIndex].floorName;
					Room room = Room[RoomIndex];
					// A locked floor whose values are in the lists snaps both pickers to the room's
					// values and disables them; otherwise the pickers are enabled.
					// IndexOf gives -1 when a value is outside the lists, such as 0 or above 100.
					if ((bool)room.isFloorLocked && CurrentFloor.IndexOf(room.floorNum) >= 0 && TotalFloor.IndexOf(room.totalFloor) >= 0)
					{
						CurrentSelectedIndex = CurrentFloor.IndexOf(room.floorNum);
						TotalSelectedIndex = TotalFloor.IndexOf(room.totalFloor);
						TotalFloorEnabled = false;
						CurrentFloorEnabled = false;
					}
					else
					{
						TotalFloorEnabled = true;
						CurrentFloorEnabled = true;
					}

					// Keeps the whole room record on the shared model that NextPage pushes to the
					// next page.
					_houseSource.Room = room;

				}
			}

		}
	}
}
