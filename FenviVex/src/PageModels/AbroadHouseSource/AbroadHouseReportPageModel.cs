/*
 * Backs the form for reporting a client to an overseas housing project. Init receives an
 * AbroadHouseData item, such as the one the search results page pushes, and fills the header
 * labels for name, type, price and image. It also keeps the item's HouseId for submission. The man
 * and woman commands switch the two gender flags, the title text and two label colors together.
 * The client name and phone are either typed in or filled by ReverseInit when a pushed page
 * returns a ContactsModel. DoCommitCoustomLabGerCommandFunc normalizes the viewing date, runs
 * Check, posts a NewHouseReportModel, and then either moves to the success page or shows the
 * server's message.
 */
using System;
using System.Collections.Generic;
using Plugin.Contacts;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Services;
using FenviVex.Models;
using System.Threading.Tasks;
using System.Linq;
using FenviVex.Services.AbroadHouseSource;
using FenviVex.Models.NewHouse;
using FenviVex.PageModels.AbroadHouseSource.Report;

namespace FenviVex.PageModels.AbroadHouseSource
{
    /// <summary>
    /// Every bindable property below uses one pattern: the setter returns early when the new value
    /// equals the stored one. PropertyChanged therefore fires only on a real change, and assigning
    /// the same value again has no effect.
    /// </summary>
    public class AbroadHouseReportPageModel : BasePageModel
    {
        /// <summary>
        /// True while the male title is selected; OwnManChecked and OwnWomanChecked always set it
        /// to the opposite of OwnerWomanChecked.
        /// </summary>
        public bool OwnerManChecked
        {
            get { return _ownerManChecked; }
            set 
            { 
                if (_ownerManChecked == value)
                    return;
                _ownerManChecked = value;
                RaisePropertyChanged ("OwnerManChecked");
            }
        }

        private bool _ownerManChecked;

        /// <summary>
        /// Bound to the male option; the constructor wires it to OwnManChecked.
        /// </summary>
        public Command OwnerManCommand
        {
            get { return _ownerManCommand; }
            set
            {
                if (Equals(_ownerManCommand, value)) return;
                _ownerManCommand = value;
                RaisePropertyChanged("OwnerManCommand");
            }
        }

        private Command _ownerManCommand;
        public bool OwnerWomanChecked 
        {
            get { return _ownerWomanChecked; }
            set 
            { 
                if (_ownerWomanChecked == value)
                    return;
                _ownerWomanChecked = value;
                RaisePropertyChanged ("OwnerWomanChecked");
            }
        }

        private bool _ownerWomanChecked;

        public Command OwnerWomanCommand
        {
            get { return _ownerWomanCommand; }
            set
            {
                if (Equals(_ownerWomanCommand, value)) return;
                _ownerWomanCommand = value;
                RaisePropertyChanged("OwnerWomanCommand");
            }
        }

        private Command _ownerWomanCommand;

        /// <summary>
        /// Title sent as clientTitle in the report: 先生 (Mr.) or 女士 (Ms.), set by the constructor
        /// and the two gender handlers. It is private, so only this class writes or reads it.
        /// </summary>
        private string SexStr
        {
            set
            {
                // String setters in this class compare with the invariant culture and ignore case.
                // A value that differs only in letter case is therefore not stored: setting abc
                // over ABC keeps ABC and raises no event.
                if (string.Equals(_sexStr, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _sexStr = value;
                RaisePropertyChanged("SexStr");
            }
            get
            {
                return _sexStr;
            }
        }
        private string _sexStr;

        /// <summary>
        /// ID
        /// </summary>
        public int HouseID
        {
            get { return _HouseID; }
            set
            {
                if (_HouseID == value) return;
                _HouseID = value;
                RaisePropertyChanged("HouseID");
            }
        }
        private int _HouseID;

        /// <summary>
        /// 状态
        /// </summary>
        public string HouseStuatLabStr
        {
            get { return _HouseStuatLabStr; }
            set
            {
                if (string.Equals(_HouseStuatLabStr, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _HouseStuatLabStr = value;
                RaisePropertyChanged("HouseStuatLabStr");
            }
        }
        private string _HouseStuatLabStr;

        /// <summary>
        /// 状态标签颜色
        /// </summary>
        public Color HouseStuatLabColor
        {
            get { return _HouseStuatLabColor; }
            set
            {
                // Color is a struct, so the default comparer compares its component values rather
                // than references.
                if (EqualityComparer<Color>.Default.Equals(_HouseStuatLabColor, value))
                    return;
                _HouseStuatLabColor = value;
                RaisePropertyChanged("HouseStuatLabColor");
            }
        }
        private Color _HouseStuatLabColor;


        public ImageSource HouseImageSource
        {
            get { return _HouseImageSource; }
            set
            {
                if (Equals(_HouseImageSource, value)) return;
                _HouseImageSource = value;
                RaisePropertyChanged("HouseImageSource");
            }
        }
        private ImageSource _HouseImageSource;

        /// <summary>
        /// 楼盘名
        /// </summary>
        public string HouseNameLabStr
        {
            get { return _HouseNameLabStr; }
            set
            {
                if (string.Equals(_HouseNameLabStr, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _HouseNameLabStr = value;
                RaisePropertyChanged("HouseNameLabStr");
            }
        }
        private string _HouseNameLabStr;

        /// <summary>
        /// 楼盘类型
        /// </summary>
        public string HouseTypeLabStr
        {
            get { return _HouseTypeLabStr; }
            set
            {
                if (string.Equals(_HouseTypeLabStr, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _HouseTypeLabStr = value;
                RaisePropertyChanged("HouseTypeLabStr");
            }
        }
        private string _HouseTypeLabStr;

        /// <summary>
        /// 楼盘类型标签背景颜色
        /// </summary>
        public Color HouseTypeColor
        {
            get { return _HouseTypeColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_HouseTypeColor, value))
                    return;
                _HouseTypeColor = value;
                RaisePropertyChanged("HouseTypeColor");
            }
        }
        private Color _HouseTypeColor;

        /// <summary>
        /// 楼盘价格
        /// </summary>
        public string HousePrice
        {
            get { return _HousePrice; }
            set
            {
                if (string.Equals(_HousePrice, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _HousePrice = value;
                RaisePropertyChanged("HousePrice");
            }
        }
        private string _HousePrice;

        /// <summary>
        /// 楼盘介绍文本
        /// </summary>
        public string HouseInfoLab_centerStr
        {
            get { return _HouseInfoLab_centerStr; }
            set
            {
                if (string.Equals(_HouseInfoLab_centerStr, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _HouseInfoLab_centerStr = value;
                RaisePropertyChanged("HouseInfoLab_centerStr");
            }
        }
        private string _HouseInfoLab_centerStr;

        /// <summary>
        /// 楼盘标签文本左
        /// </summary>
        public string HouseInfoLab_BottomItem1Str
        {
            get { return _HouseInfoLab_BottomItem1Str; }
            set
            {
                if (string.Equals(_HouseInfoLab_BottomItem1Str, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _HouseInfoLab_BottomItem1Str = value;
                RaisePropertyChanged("HouseInfoLab_BottomItem1Str");
            }
        }
        private string _HouseInfoLab_BottomItem1Str;

        /// <summary>
        /// 楼盘标签颜色左
        /// </summary>
        public Color HouseInfoLab_BottomItem1Color
        {
            get { return _HouseInfoLab_BottomItem1Color; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_HouseInfoLab_BottomItem1Color, value))
                    return;
                _HouseInfoLab_BottomItem1Color = value;
                RaisePropertyChanged("HouseInfoLab_BottomItem1Color");
            }
        }
        private Color _HouseInfoLab_BottomItem1Color;

        /// <summary>
        /// 楼盘标签文本右
        /// </summary>
        public string HouseInfoLab_BottomItem2Str
        {
            get { return _HouseInfoLab_BottomItem2Str; }
            set
            {
                if (string.Equals(_HouseInfoLab_BottomItem2Str, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _HouseInfoLab_BottomItem2Str = value;
                RaisePropertyChanged("HouseInfoLab_BottomItem2Str");
            }
        }
        private string _HouseInfoLab_BottomItem2Str;

        /// <summary>
        /// 楼盘标签颜色右
        /// </summary>
        public Color HouseInfoLab_BottomItem2Color
        {
            get { return _HouseInfoLab_BottomItem2Color; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_HouseInfoLab_BottomItem2Color, value))
                    return;
                _HouseInfoLab_BottomItem2Color = value;
                RaisePropertyChanged("HouseInfoLab_BottomItem2Color");
            }
        }
        private Color _HouseInfoLab_BottomItem2Color;

        /// <summary>
        /// 楼盘头图
        /// </summary>
        public ImageSource HouseImage
        {
            get { return _HouseImage; }
            set
            {
                if (Equals(_HouseImage, value)) return;
                _HouseImage = value;
                RaisePropertyChanged("HouseImage");
            }
        }
        private ImageSource _HouseImage;

        /// <summary>
        /// 电话输入
        /// </summary>
        public string TelPhoneEntryStr
        {
            get { return _TelPhoneEntryStr; }
            set
            {
                if (string.Equals(_TelPhoneEntryStr, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _TelPhoneEntryStr = value;
                RaisePropertyChanged("TelPhoneEntryStr");
            }
        }
        private string _TelPhoneEntryStr;

        /// <summary>
        /// Set once to a plain object in the constructor and not read anywhere else in this class.
        /// </summary>
        public object RadioGroupItemComm
        {
            get { return _RadioGroupItemComm; }
            set
            {
                if (Equals(_RadioGroupItemComm, value)) return;
                _RadioGroupItemComm = value;
                RaisePropertyChanged("RadioGroupItemComm");
            }
        }
        private object _RadioGroupItemComm;

        /// <summary>
        /// 联系人
        /// </summary>
        public string ContactNameLabStr
        {
            get { return _ContactNameLabStr; }
            set
            {
                if (string.Equals(_ContactNameLabStr, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _ContactNameLabStr = value;
                RaisePropertyChanged("ContactNameLabStr");
            }
        }
        private string _ContactNameLabStr;

        /// <summary>
        /// 看房时间
        /// </summary>
        public string SeeHouseTimeStr
        {
            get { return _SeeHouseTimeStr; }
            set
            {
                if (string.Equals(_SeeHouseTimeStr, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _SeeHouseTimeStr = value;
                RaisePropertyChanged("SeeHouseTimeStr");
            }
        }
        private string _SeeHouseTimeStr;
        /// <summary>
        /// 给营销顾问的备注
        /// </summary>

        public string OthermassEditStr
        {
            get { return _OthermassEditStr; }
            set
            {
                if (string.Equals(_OthermassEditStr, value, StringComparison.InvariantCultureIgnoreCase))
                    return;
                _OthermassEditStr = value;
                RaisePropertyChanged("OthermassEditStr");
            }
        }
        private string _OthermassEditStr;

        /// <summary>
        /// 提交报备
        /// </summary>
        public Command MyCoustomGerCommand
        {
            get { return _MyCoustomGerCommand; }
            set
            {
                if (Equals(_MyCoustomGerCommand, value)) return;
                _MyCoustomGerCommand = value;
                RaisePropertyChanged("MyCoustomGerCommand");
            }
        }
        private Command _MyCoustomGerCommand;

        /// <summary>
        /// 通讯录中获取联系人
        /// </summary>
        public Command GetContLabGerCommand
        {
            get { return _GetContLabGerCommand; }
            set
            {
                if (Equals(_GetContLabGerCommand, value)) return;
                _GetContLabGerCommand = value;
                RaisePropertyChanged("GetContLabGerCommand");
            }
        }
        private Command _GetContLabGerCommand;

        /// <summary>
        /// 直接提交
        /// </summary>
        public Command DoCommitCoustomLabGerCommand
        {
            get { return _DoCommitCoustomLabGerCommand; }
            set
            {
                if (Equals(_DoCommitCoustomLabGerCommand, value)) return;
                _DoCommitCoustomLabGerCommand = value;
                RaisePropertyChanged("DoCommitCoustomLabGerCommand");
            }
        }
        private Command _DoCommitCoustomLabGerCommand;

        /// <summary>
        /// 标签1不可见置空
        /// </summary>
        public bool IsVisibleBtn1
        {
            get { return _IsVisibleBtn1; }
            set
            {
                if (_IsVisibleBtn1 == value) return;
                _IsVisibleBtn1 = value;
                RaisePropertyChanged("IsVisibleBtn1");
            }
        }
        private bool _IsVisibleBtn1;

        /// <summary>
        /// 标签2不可见置空
        /// </summary>
        public bool IsVisibleBtn2
        {
            get { return _IsVisibleBtn2; }
            set
            {
                if (_IsVisibleBtn2 == value) return;
                _IsVisibleBtn2 = value;
                RaisePropertyChanged("IsVisibleBtn2");
            }
        }
        private bool _IsVisibleBtn2;

        /// <summary>
        /// 存储用户信息的集合
        /// </summary>
        public List<Plugin.Contacts.Abstractions.Contact> contacts
        {
            get { return _contacts; }
            set
            {
                if (Equals(_contacts, value)) return;
                _contacts = value;
                RaisePropertyChanged("contacts");
            }
        }
        private List<Plugin.Contacts.Abstractions.Contact> _contacts;

        /// <summary>
        /// 处理过后的联系人列表
        /// </summary>
        public List<ContactsModel> Contactslist
        {
            get { return _Contactslist; }
            set
            {
                if (Equals(_Contactslist, value)) return;
                _Contactslist = value;
                RaisePropertyChanged("Contactslist");
            }
        }
        private List<ContactsModel> _Contactslist;

        /// <summary>
        /// Font size for the price label: 15 from the constructor, lowered to 12 in Init whenever
        /// the no-price text is shown.
        /// </summary>
        public double HousePriceSize
        {
            get { return _HousePriceSize; }
            set
            {
                if (_HousePriceSize == value) return;
                _HousePriceSize = value;
                RaisePropertyChanged("HousePriceSize");
            }
        }
        private double _HousePriceSize;

        /// <summary>
        /// #ffa509 marks the selected gender label and #333333 the other one; the two handlers swap
        /// the pair.
        /// </summary>
        public Color manLabelColor
        {
            get { return _manLabelColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_manLabelColor, value))
                    return;
                _manLabelColor = value;
                RaisePropertyChanged("manLabelColor");
            }
        }
        private Color _manLabelColor;
        public Color womanLabelColor
        {
            get { return _womanLabelColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_womanLabelColor, value))
                    return;
                _womanLabelColor = value;
                RaisePropertyChanged("womanLabelColor");
            }
        }
        private Color _womanLabelColor;
        /// <summary>
        /// Service that receives the finished report in DoCommitCoustomLabGerCommandFunc.
        /// </summary>
        private INewHouseService _newHouseService;
        /// <summary>
        /// Item received in Init. Its NationName, HouseId and FromType are read at submit time, so
        /// submitting requires Init to have run with data.
        /// </summary>
        private AbroadHouseData _newModel;

        /// <summary>
        /// Sets the form defaults: male selected with title 先生 and its label highlighted, and a
        /// price font size of 15. The setters raise change events here too, since the backing
        /// fields start at their defaults.
        /// </summary>
        public AbroadHouseReportPageModel(INewHouseService newHouseService)
        {
            _newHouseService = newHouseService;

            //新房报备用到
            #region 报备需要
            MyCoustomGerCommand = new Command(MyCoustomGerCommandFunc);
            RadioGroupItemComm = new object();
            GetContLabGerCommand = new Command(GetContLabGerCommandFunc);
            manLabelColor = Color.FromHex("#ffa509");
            womanLabelColor = Color.FromHex("#333333");
            OwnerManCommand = new Command(OwnManChecked);
            OwnerWomanCommand = new Command(OwnWomanChecked);
            OwnerManChecked = true;
            OwnerWomanChecked = false;
            SexStr = "先生";
            HousePriceSize = 15;
            #endregion
        }

        /// <summary>
        /// Selects the female title. Both flags and both colors change in one call, so the two
        /// options never appear selected at the same time.
        /// </summary>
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



        //init页面的初始化
        public override async void Init(object initData)
        {
            // Runs the base initialization first; the header is filled only when navigation passed
            // data.
            base.Init(initData);
            if (initData != null)
            {
                // initData must be an AbroadHouseData: the as-cast gives null for any other type,
                // and the member reads below would then throw.
                var model = initData as AbroadHouseData;
                _newModel = model;

                if (model.HouseImage != null)
                {
                    HouseImage = ImageSource.FromUri(model.HouseImage);
                }
                else
                {
                    HouseImage = ImageSource.FromFile("defaultHouse.png");
                }
                HouseNameLabStr = model.HouseName;
                HouseTypeLabStr = model.HouseType;
                // Removes the type from the name. Search results build names as name-type, so
                // Garden-Villa with type Villa becomes Garden- and then Garden. Every hyphen is
                // removed, including any inside the name itself.
                if (!string.IsNullOrEmpty(HouseNameLabStr) && !string.IsNullOrEmpty(HouseTypeLabStr) && HouseNameLabStr.Contains(HouseTypeLabStr))
                {
                    HouseNameLabStr = HouseNameLabStr.Replace(HouseTypeLabStr, "").Replace("-", "");
                }
                HouseInfoLab_centerStr = model.HouseDetail;
                if (model.HousePrice != null)
                {
                    // Text that already contains 暂无价格 (no price yet) is shown unchanged at font
                    // size 12. Any other value is passed through StringUtils.String2Double and
                    // shown as ¥, then the number, then 万起.
                    if (model.HousePrice.Contains("暂无价格"))
                    {
                        HousePriceSize = 12;
                        HousePrice = model.HousePrice;
                    }
                    else
                    {
                        HousePrice = "¥" + StringUtils.String2Double(model.HousePrice) + "万起";
                    }
                }
                else
                {
                    // A missing price shows the same 暂无价格 text at the smaller size.
                    HousePriceSize = 12;
                    HousePrice = "暂无价格";
                }
                // Each bottom tag is visible only when its text is non-empty.
                IsVisibleBtn1 = !string.IsNullOrEmpty(HouseInfoLab_BottomItem1Str);

                IsVisibleBtn2 = !string.IsNullOrEmpty(HouseInfoLab_BottomItem2Str);

                // Kept as projectId for the report this page submits.
                _id = model.HouseId;
            }
            // Called on every Init, with or without data.
            GetContactsList();
        }

        /// <summary>
        /// 去选择客户
        /// </summary>
        public void MyCoustomGerCommandFunc()
        {
            // Opens the customer chooser. When a pushed page pops back with data, ReverseInit
            // receives it.
            CoreMethods.PushPageModel<ChooseCoustomerPageModel>(Animate);
        }

        /// <summary>
        /// 从手机通讯录选取联系人
        /// </summary>
        public async void GetContLabGerCommandFunc()
        {
            // Delegates to GoContactFunc to pick a person from the phone's address book.
            GoContactFunc();
        }

        /// <summary>
        /// 直接提交客户
        /// </summary>
        public async void DoCommitCoustomLabGerCommandFunc(string otherMasgStr)
        {
            // Records an analytics event with the country name and project ID before validation,
            // so every submit attempt is tracked, even when the form is then rejected.
            Dictionary<string, string> map = new Dictionary<string, string>();
            map.Add("国家", _newModel.NationName);
            map.Add("项目ID", _newModel.HouseId.ToString());
            UmengAnalytics.TrackEvent("海外房源-报备页-提交客户", map);

            // The date is normalized before Check because Check parses it with DateTime.Parse. An
            // empty field becomes today, which passes the not-before-today rule. A non-empty value
            // that DateTime.Parse cannot read throws here.
            if (string.IsNullOrEmpty(SeeHouseTimeStr))
            {
                SeeHouseTimeStr = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                SeeHouseTimeStr = DateTime.Parse(SeeHouseTimeStr).ToString("yyyy-MM-dd");
            }
            //添加数据校验
            var bol = await Check();
            // Nothing is sent if any rule in Check fails; Check has already shown the matching
            // alert.
            if (bol)
            {
                // projectId is the HouseId saved in Init. clientName is trimmed, clientPhone is
                // sent as entered, and the note comes from the method parameter.
                var model = new NewHouseReportModel()
                {
                    projectId = _id,
                    clientTitle = SexStr,
                    clientName = ContactNameLabStr.Trim(),
                    clientPhone = TelPhoneEntryStr,
                    appointmentTime = SeeHouseTimeStr,
                    submitUserNote = otherMasgStr
                };
                // The busy indicator is shown only after the network check succeeds, so a failed
                // check leaves nothing to hide.
                var IsCheck = await CheckNetWork(true);
                if (IsCheck)
                {
                    ShowBusyIndicator("正在提交...");
                    var result = await _newHouseService.PostAbroadHouseReportMasgFunc(model);
                    if (result != null)
                    {
                        // Success requires both status 200 and a non-zero ReportID. FromType is
                        // copied from the received item onto the result before it goes to the
                        // success page. This page is then removed from the navigation stack, so
                        // going back skips the form.
                        if (result.StatuCode == 200 && result.ReportID != 0)
                        {
                            result.FromType = _newModel.FromType;
                            await CoreMethods.PushPageModel<AbroadReportSuccessPageModel>(result, false, true);
                            CoreMethods.RemoveFromNavigation<AbroadHouseReportPageModel>(false);
                        }
                        else if (result.StatuCode == 400)
                        {
                            // A 400 shows the server's ErrorMessage; a 410 below means this client
                            // was already reported.
                            HideBusyIndicator();
                            await ShowToactIndicator(result.ErrorMessage);
                        }
                        else if (result.StatuCode == 410)
                        {
                            HideBusyIndicator();
                            await ShowToactIndicator("该客户已报备!");
                        }
                        // Also covers status codes not handled above, which end silently with no
                        // message.
                        HideBusyIndicator();
                    }
                    else
                    {
                        // A null result just ends the busy state, with no message.
                        HideBusyIndicator();
                    }
                }
            }
        }

        /// <summary>
        /// Validates in a fixed order and stops at the first failure, showing one alert and
        /// returning false. The order is: name present, trimmed name at most 5 characters, name
        /// accepted by UIFactory.IsMatchSearchStr, phone present, trimmed phone exactly 11
        /// characters, and viewing date not before today. For example, a trimmed 6-character name
        /// fails the second rule, and the phone is never checked.
        /// </summary>
        private async Task<bool> Check()
        {
            if (string.IsNullOrEmpty(ContactNameLabStr))
            {
                await CoreMethods.DisplayAlert("", "请输入客户姓名", "确认");
                return false;
            }
            if (ContactNameLabStr.Trim().Length > 5)
            {
                await CoreMethods.DisplayAlert("", "客户名不能超过5个字符", "确认");
                return false;
            }
            if (!UIFactory.IsMatchSearchStr(ContactNameLabStr.Trim()))
            {
                await CoreMethods.DisplayAlert("", "客户名不能输入特殊字符或空格", "确认");
                return false;
            }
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
            // DateTime.Today has no time part, so a normalized date equal to today compares as 0
            // and passes. Only earlier dates give a positive result.
            if (DateTime.Compare(DateTime.Today, DateTime.Parse(SeeHouseTimeStr)) > 0)
            {
                await CoreMethods.DisplayAlert("", "您输入的看房日期无效，请重新输入", "确认");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills name and phone from a returned ContactsModel. Spaces and hyphens are removed from
        /// the number, so 123 4567-8901 becomes 12345678901, which meets Check's 11-character rule.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            if (returnedData != null)
            {
                var model = returnedData as ContactsModel;
                ContactNameLabStr = model.NameStr.Trim();
                TelPhoneEntryStr = model.TelPhoneNumberStr.ToString().Replace(" ", "").Replace("-", "");
            }
        }

        public const int Default = 0;
        public const int HomeList = 1;
        public const int HomeDetailList = 2;
        public const int AbroadList = 3;
        public const int AbroadDetailList = 4;
        private int _id;
    }
}
