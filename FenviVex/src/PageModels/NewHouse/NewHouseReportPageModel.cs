/*
 * Backs a form for reporting a customer's visit to a new-home project: it shows the project's
 * card, collects the customer's title, name, phone, viewing date and note, and posts them as a
 * report. Init fills the card fields from the NewHouseData it is given and keeps the project id in
 * _id, which submission later sends as projectId. Name and phone arrive either by typing or
 * through ReverseInit, which cleans the values handed back from a pushed page.
 * DoCommitCoustomLabGerCommandFunc normalises the date, runs Check, then posts through
 * INewHouseService and navigates or shows a toast depending on the status code.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Models.NewHouse;
using System.Collections.Generic;
using Plugin.Contacts.Abstractions;
using Plugin.Contacts;
using FenviVex.Models;
using FenviVex.Services;

namespace FenviVex.PageModels.NewHouse
{
	/// <summary>
	/// 新房报备填写页面
	/// </summary>
	public class NewHouseReportPageModel : BasePageModel
    {
		//男-选中状态
		public bool OwnerManChecked
		{
			get
			{
				return ownerManChecked;
			}
			set
			{
				if (ownerManChecked == value)
					return;
				ownerManChecked = value;
				RaisePropertyChanged(nameof(OwnerManChecked));
			}
		}
		bool ownerManChecked;

		//男按钮点击事件
		public Command OwnerManCommand
		{
			get
			{
				return _ownerManCommand;
			}
			set
			{
				if (object.Equals(_ownerManCommand, value))
					return;
				_ownerManCommand = value;
				RaisePropertyChanged(nameof(OwnerManCommand));
			}
		}
		Command _ownerManCommand;

		//女-选中状态
		public bool OwnerWomanChecked
		{
			get
			{
				return ownerWomanChecked;
			}
			set
			{
				if (ownerWomanChecked == value)
					return;
				ownerWomanChecked = value;
				RaisePropertyChanged(nameof(OwnerWomanChecked));
			}
		}
		bool ownerWomanChecked;

		//女按钮点击事件
		public Command OwnerWomanCommand
		{
			get
			{
				return _ownerWomanCommand;
			}
			set
			{
				if (object.Equals(_ownerWomanCommand, value))
					return;
				_ownerWomanCommand = value;
				RaisePropertyChanged(nameof(OwnerWomanCommand));
			}
		}
		Command _ownerWomanCommand;

		//男女属性值，提交时判断
		string SexStr
		{
			get
			{
				return sexStr;
			}
			set
			{
				if (string.Equals(sexStr, value))
					return;

				sexStr = value;
				RaisePropertyChanged(nameof(SexStr));
			}
		}
		string sexStr;

		//楼盘编号
		public int HouseID
		{
			get
			{
				return houseID;
			}
			set
			{
				if (houseID == value)
					return;

				houseID = value;
				RaisePropertyChanged(nameof(HouseID));
			}
		}
		int houseID;

		//楼盘状态 - 正在热销，即将开盘本身带的颜色
		public string HouseStuatLabStr
		{
			get
			{
				return houseStuatLabStr;
			}
			set
			{
				if (string.Equals(houseStuatLabStr, value))
					return;

				houseStuatLabStr = value;
				RaisePropertyChanged(nameof(HouseStuatLabStr));
			}
		}
		string houseStuatLabStr;
		public Color HouseStuatLabColor
		{
			get
			{
				return houseStuatLabColor;
			}
			set
			{
				if (object.Equals(houseStuatLabColor, value))
					return;
				houseStuatLabColor = value;
				RaisePropertyChanged(nameof(HouseStuatLabColor));
			}
		}
		Color houseStuatLabColor;

		//楼盘Image
		public ImageSource HouseImageSource
		{
			get
			{
				return houseImageSource;
			}
			set
			{
				if (object.Equals(houseImageSource, value))
					return;
				houseImageSource = value;
				RaisePropertyChanged(nameof(HouseImageSource));
			}
		}
		ImageSource houseImageSource;

		//楼盘名字
		public string HouseNameLabStr
		{
			get
			{
				return houseNameLabStr;
			}
			set
			{

				if (string.Equals(houseNameLabStr, value))
					return;

				houseNameLabStr = value;
				RaisePropertyChanged(nameof(HouseNameLabStr));
			}
		}
		string houseNameLabStr;

		//带背景类型
		public string HouseTypeLabStr
		{
			get
			{
				return houseTypeLabStr;
			}
			set
			{
				if (string.Equals(houseTypeLabStr, value))
					return;

				houseTypeLabStr = value;
				RaisePropertyChanged(nameof(HouseTypeLabStr));
			}
		}
		string houseTypeLabStr;
		public Color HouseTypeColor
		{
			get
			{
				return houseTypeColor;
			}
			set
			{
				if (object.Equals(houseTypeColor, value))
					return;
				houseTypeColor = value;
				RaisePropertyChanged(nameof(HouseTypeColor));
			}
		}
		Color houseTypeColor;

		//楼盘价格
		public string HousePrice
		{
			get
			{
				return housePrice;
			}
			set
			{
				if (string.Equals(housePrice, value))
					return;
				housePrice = value;
				RaisePropertyChanged(nameof(HousePrice));
			}
		}
		string housePrice;

		//不带背景类型，楼盘位置和楼盘大小
		public string HouseInfoLab_centerStr
		{
			get
			{
				return houseInfoLab_centerStr;
			}
			set
			{
				if (string.Equals(houseInfoLab_centerStr, value))
					return;
				houseInfoLab_centerStr = value;
				RaisePropertyChanged(nameof(HouseInfoLab_centerStr));
			}
		}
		string houseInfoLab_centerStr;

		//底部item1
		public string HouseInfoLab_BottomItem1Str
		{
			get
			{
				return houseInfoLab_BottomItem1Str;
			}
			set
			{
				if (string.Equals(houseInfoLab_BottomItem1Str, value))
					return;
				houseInfoLab_BottomItem1Str = value;
				RaisePropertyChanged(nameof(HouseInfoLab_BottomItem1Str));
			}
		}
		string houseInfoLab_BottomItem1Str;
		public Color HouseInfoLab_BottomItem1Color
		{
			get
			{
				return houseInfoLab_BottomItem1Color;
			}
			set
			{
				if (object.Equals(houseInfoLab_BottomItem1Color, value))
					return;
				houseInfoLab_BottomItem1Color = value;
				RaisePropertyChanged(nameof(HouseInfoLab_BottomItem1Color));
			}
		}
		Color houseInfoLab_BottomItem1Color;

		//底部item2
		public string HouseInfoLab_BottomItem2Str
		{
			get
			{
				return houseInfoLab_BottomItem2Str;
			}
			set
			{

				if (string.Equals(houseInfoLab_BottomItem2Str, value))
					return;
				houseInfoLab_BottomItem2Str = value;
				RaisePropertyChanged(nameof(HouseInfoLab_BottomItem2Str));
			}
		}
		string houseInfoLab_BottomItem2Str;
		public Color HouseInfoLab_BottomItem2Color
		{
			get
			{
				return houseInfoLab_BottomItem2Color;
			}
			set
			{
				if (object.Equals(houseInfoLab_BottomItem2Color, value))
					return;
				houseInfoLab_BottomItem2Color = value;
				RaisePropertyChanged(nameof(HouseInfoLab_BottomItem2Color));
			}
		}
		Color houseInfoLab_BottomItem2Color;

		//楼盘配图
		public ImageSource HouseImage
		{
			get
			{
				return houseImage;
			}
			set
			{
				if (object.Equals(houseImage, value))
					return;
				houseImage = value;
				RaisePropertyChanged(nameof(HouseImage));
			}
		}
		ImageSource houseImage;

		//客户电话
		public string TelPhoneEntryStr
		{
			get
			{
				return telPhoneEntryStr;
			}
			set
			{
				if (string.Equals(telPhoneEntryStr, value))
					return;
				telPhoneEntryStr = value;
				RaisePropertyChanged(nameof(TelPhoneEntryStr));
			}
		}
		string telPhoneEntryStr;

		//性别切换button
		public object RadioGroupItemComm
		{
			get
			{
				return checkedItemComm;
			}
			set
			{
				if (object.Equals(checkedItemComm, value))
					return;
				checkedItemComm = value;
				RaisePropertyChanged(nameof(RadioGroupItemComm));

			}
		}
		object checkedItemComm;

		//客户名字
		public string ContactNameLabStr
		{
			get
			{
				return contactNameLabStr;
			}
			set
			{
				if (string.Equals(contactNameLabStr, value))
					return;
				contactNameLabStr = value;
				RaisePropertyChanged(nameof(ContactNameLabStr));
			}
		}
		string contactNameLabStr;

		//看房时间
		public string SeeHouseTimeStr
		{
			get
			{
				return seeHouseTimeStr;
			}
			set
			{
				if (string.Equals(seeHouseTimeStr, value))
					return;
				seeHouseTimeStr = value;
				RaisePropertyChanged(nameof(SeeHouseTimeStr));
			}
		}
		string seeHouseTimeStr;

		//留言
		public string OthermassEditStr
		{
			get
			{
				return othermassEditStr;
			}
			set
			{
				if (string.Equals(othermassEditStr, value))
					return;
				othermassEditStr = value;
				RaisePropertyChanged(nameof(OthermassEditStr));
			}
		}
		string othermassEditStr;

		//选择自定义客户 1
		public Command MyCoustomGerCommand
		{
			get
			{
				return myCoustomGerCommand;
			}
			set
			{
				if (object.Equals(myCoustomGerCommand, value))
					return;
				myCoustomGerCommand = value;
				RaisePropertyChanged(nameof(MyCoustomGerCommand));
			}
		}
		Command myCoustomGerCommand;

		//选择通讯录客户 2
		public Command GetContLabGerCommand {
			get
			{
				return getContLabGerCommand;
			}
			set
			{
				if (object.Equals(getContLabGerCommand, value))
					return;
				getContLabGerCommand = value;
				RaisePropertyChanged(nameof(GetContLabGerCommand));
			}
		}
		Command getContLabGerCommand;

		//提交客户按钮 3
		public Command DoCommitCoustomLabGerCommand
		{
			get
			{
				return doCommitCoustomLabGerCommand;
			}
			set
			{
				if (object.Equals(doCommitCoustomLabGerCommand, value))
					return;
				doCommitCoustomLabGerCommand = value;
				RaisePropertyChanged(nameof(DoCommitCoustomLabGerCommand));
			}
		}
		Command doCommitCoustomLabGerCommand;


		//-----底部两个标签是否显示
		public bool IsVisibleBtn1
		{
			get
			{
				return isVisibleBtn1;
			}
			set
			{
				if (isVisibleBtn1 == value)
					return;
				isVisibleBtn1 = value;
				RaisePropertyChanged(nameof(IsVisibleBtn1));
			}
		}
		bool isVisibleBtn1;

		public bool IsVisibleBtn2
		{
			get
			{
				return isVisibleBtn2;
			}
			set
			{
				if (isVisibleBtn2 == value)
					return;
				isVisibleBtn2 = value;
				RaisePropertyChanged(nameof(IsVisibleBtn2));
			}
		}
		bool isVisibleBtn2;

		//通讯录内容
		public List<Contact> contacts
		{
			get
			{
				return Contacts_this;
			}
			set
			{
				if (object.Equals(Contacts_this, value))
					return;
				Contacts_this = value;
				RaisePropertyChanged(nameof(contacts));
			}
		}
		List<Contact> Contacts_this;

		//存储通讯录姓名和电话的集合变量
		public List<ContactsModel> Contactslist
		{
			get
			{
				return _Contactslist;
			}
			set
			{
				if (object.Equals(_Contactslist, value))
					return;
				_Contactslist = value;
				RaisePropertyChanged(nameof(Contactslist));
			}
		}
		List<ContactsModel> _Contactslist;


		//先生和女士默认边框颜色
		public Color manLabelColor
		{
			get
			{
				return _manLabelColor;
			}
			set
			{
				if (object.Equals(_manLabelColor, value))
					return;
				_manLabelColor = value;
				RaisePropertyChanged(nameof(manLabelColor));
			}
		}
		Color _manLabelColor;

		public Color womanLabelColor
		{
			get
			{
				return _womanLabelColor;
			}
			set
			{
				if (object.Equals(_womanLabelColor, value))
					return;
				_womanLabelColor = value;
				RaisePropertyChanged(nameof(womanLabelColor));
			}
		}
		Color _womanLabelColor;

		//传值
		int _id = 0;

		INewHouseService _newHouseService;
		NewHouseData _newModel;//接收首页传进来的值

		/// <summary>
		/// Wires the commands and sets the form's default state, so a customer starts as "先生" with
		/// the man label highlighted until the woman button is pressed.
		/// </summary>
		public NewHouseReportPageModel(INewHouseService newHouseService)
		{
			_newHouseService = newHouseService;

			#region 页面初始化
			MyCoustomGerCommand = new Command(MyCoustomGerCommandFunc);

			RadioGroupItemComm = new object();//性别切换button

			GetContLabGerCommand = new Command(GetContLabGerCommandFunc);

			manLabelColor = Color.FromHex("#ffa509");
			womanLabelColor = Color.FromHex("#333333");

			OwnerManCommand = new Command(OwnManChecked);
			OwnerWomanCommand = new Command(OwnWomanChecked);

			OwnerManChecked = true;
			OwnerWomanChecked = false;
			SexStr = "先生";
			#endregion

		}

		#region 命令
		//选择性别事件
		private void OwnWomanChecked(object obj)
		{
			OwnerWomanChecked = true;
			OwnerManChecked = false;
			SexStr = "女士";
			manLabelColor = Color.FromHex("#333333");
			womanLabelColor = Color.FromHex("#ffa509");
		}

		private void OwnManChecked(object obj)
		{
			OwnerWomanChecked = false;
			OwnerManChecked = true;
			SexStr = "先生";
			manLabelColor = Color.FromHex("#ffa509");
			womanLabelColor = Color.FromHex("#333333");
		}
		#endregion

		#region 初始化方法---初始化带入的数据
		/// <summary>
		/// When initData is not null it must be a NewHouseData, since the cast result is used
		/// without a check; GetContactsList is called whether or not data was given.
		/// </summary>
		public override async void Init(object initData)
		{
			base.Init(initData);
			if (initData != null)
			{
				NewHouseData model = initData as NewHouseData;
				_newModel = model;
				if (model.HouseImage != null)
				{
					HouseImage = model.HouseImage;
				}
				else
				{
					HouseImage = ImageSource.FromFile("defaultHouse.png");
				}
				HouseStuatLabStr = model.HouseStatus;//正在热销，
				HouseStuatLabColor = model.HouseStatusColor;
				HouseNameLabStr = model.HouseName;
				HouseTypeLabStr = model.HouseType;
				HouseTypeColor = model.HouseTypeColor;//正在优惠，VIP
				HouseInfoLab_centerStr = model.HouseDetail;
				// A null price leaves HousePrice at its previous value instead of clearing it.
				if (model.HousePrice != null)
				{
					HousePrice = model.HousePrice.ToString();
				}
				HouseInfoLab_BottomItem1Str = model.Tag1;//新盘/清盘/特价/tag1
				HouseInfoLab_BottomItem1Color = model.Tag1_Color;
				// Visibility follows the tag text just assigned, so a null or empty tag hides its
				// label.
				IsVisibleBtn1 = !string.IsNullOrEmpty(HouseInfoLab_BottomItem1Str);
				HouseInfoLab_BottomItem2Str = model.Tag2;
				IsVisibleBtn2 = !string.IsNullOrEmpty(HouseInfoLab_BottomItem2Str);
				HouseInfoLab_BottomItem2Color = model.Tag2_Color;
				_id = model.HouseId;//id
			}
			GetContactsList();
		}
		#endregion

		/// <summary>
		/// 选择自定义客户
		/// </summary>
		public void MyCoustomGerCommandFunc()
		{
			CoreMethods.PushPageModel<ChooseCoustomerPageModel>(Animate);
		}

		//选择通讯录中的客户
		public async void GetContLabGerCommandFunc()
		{
			GoContactFunc();
		}

		//提交客户按钮
		public async void DoCommitCoustomLabGerCommandFunc(string otherMasgStr)
		{
			//新房报备的时间格式yyyy-MM-dd
			if (string.IsNullOrEmpty(SeeHouseTimeStr))
			{
				// With no date entered the visit is taken to be today, which Check accepts because
				// only dates before today are rejected.
				SeeHouseTimeStr = DateTime.Now.ToString("yyyy-MM-dd");
			}
			else
			{
				// The date is normalised to yyyy-MM-dd before Check runs, because Check parses
				// SeeHouseTimeStr again and the server receives this string as appointmentTime.
				// Text that cannot be read as a date shows an alert and stops the submission.
				DateTime seeHouseTime;
				if (!DateTime.TryParse(SeeHouseTimeStr, out seeHouseTime))
				{
					await CoreMethods.DisplayAlert("", "您输入的看房日期无效，请重新输入", "确认");
					return;
				}
				SeeHouseTimeStr = seeHouseTime.ToString("yyyy-MM-dd");
			}

			//1-客户名字检测
			if (await Check())
			{
				// The name is trimmed again here so the server gets the same text Check measured.
				var model = new NewHouseReportModel()
				{
					projectId = _id,
					clientTitle = SexStr,
					clientName = ContactNameLabStr.Trim(),
					clientPhone = TelPhoneEntryStr,
					appointmentTime = SeeHouseTimeStr,
					submitUserNote = otherMasgStr,
				};

				if (await CheckNetWork(true))
				{
					// The busy indicator shown here is hidden on every branch below, including
					// both failure paths.
					ShowBusyIndicator("正在提交...");
					//跳转到报备完成页面
					ReportResult result = await _newHouseService.PostNewHouseReportMasgFunc(model);
					if (result != null)
					{
						// Success needs both status 200 and a non-zero ReportID; a 200 with
						// ReportID 0 falls to the generic failure toast.
						if (result.StatuCode == 200 && result.ReportID != 0)
						{
							// Analytics event with project id, customer name and phone, sent only
							// after a successful report.
							var paramtters = new Dictionary<string, string>();
							paramtters.Add("楼盘id", _id + "");
							paramtters.Add("客户名字", ContactNameLabStr);
							paramtters.Add("客户电话", TelPhoneEntryStr);
							UmengAnalytics.TrackEvent("新房报备客户成功", paramtters);

							// The result page is pushed first, then this form is removed from the
							// navigation stack so going back does not return to the submitted
							// form.
							await CoreMethods.PushPageModel<CommitHoseReportPageModel>(result,false, Animate);
							CoreMethods.RemoveFromNavigation<NewHouseReportPageModel>(true);
							HideBusyIndicator();
						}
						else if (result.StatuCode == 400)//报备失败
						{
							HideBusyIndicator();
							// For 400 the server's own ErrorMessage is shown to the user.
							await ShowToactIndicator(result.ErrorMessage);
						}
						else if (result.StatuCode == 410)//自己已经报备过该客户
						{
							HideBusyIndicator();
							await ShowToactIndicator("该客户已报备!");
						}
						else
						{
							HideBusyIndicator();
							await ShowToactIndicator("提交失败，请稍后重试");
						}
					}
					else
					{
						HideBusyIndicator();
						await ShowToactIndicator("提交失败，请稍后重试");
					}
				}
			}
		}

		//检测报备客户
		async System.Threading.Tasks.Task<bool> Check()
		{
			if (string.IsNullOrEmpty(ContactNameLabStr))
			{
				await CoreMethods.DisplayAlert("", "请输入客户姓名", "确认");
				return false;
			}

			// The length limit counts characters, so a 5-character name passes and a 6-character
			// one is rejected.
			if (ContactNameLabStr.Trim().Length > 5)
			{
				await CoreMethods.DisplayAlert("", "客户名不能超过5个字符", "确认");
				return false;
			}

			if (!FenviVex.Common.UIFactory.IsMatchSearchStr(ContactNameLabStr.Trim()))
			{
				await CoreMethods.DisplayAlert("", "客户名不能输入特殊字符或空格", "确认");
				return false;
			}

			//2-手机号码检测
			if (string.IsNullOrEmpty(TelPhoneEntryStr))
			{
				await CoreMethods.DisplayAlert("", "请输入电话号码", "确认");
				return false;
			}

			if (TelPhoneEntryStr.Trim().Length != 11)
			{
				await CoreMethods.DisplayAlert("", "请输入11位电话号码", "确认");
				return false;
			}

			//看房时间检测
			if (DateTime.Compare(DateTime.Today, DateTime.Parse(SeeHouseTimeStr)) > 0)
			{
				await CoreMethods.DisplayAlert("", "您输入的看房日期无效，请重新输入", "确认");
				return false;
			}

			return true;
		}


		//获取最近联系人
		public override void ReverseInit(object returnedData)
		{
			if (returnedData != null)
			{
				var info = returnedData as ContactsModel;
				ContactNameLabStr = info.NameStr.Trim();
				// Spaces and hyphens are removed, so "123 4567-8901" becomes "12345678901" and
				// then meets the 11-character rule in Check.
				TelPhoneEntryStr = info.TelPhoneNumberStr.ToString().Replace(" ", "").Replace("-", "");
			}
		}
	}
}
