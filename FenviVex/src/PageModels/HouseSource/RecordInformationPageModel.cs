/*
 * Shows two switchable lists for one property: follow-up records and viewing records. Init stores
 * the FollowUpDto passed from the previous page. ViewIsAppearing then uses its i field to pick
 * which list to load. FollowUp and Look both switch which list is visible and which tab is
 * highlighted, fetch data from IRecordService by RealtyID, and deserialize the returned JSON into
 * Record or RecordLook items. Each item is then copied into a display row in an
 * ObservableCollection. The two commands call the same methods, so tapping a tab reloads it; every
 * path through both methods dereferences judge, so it must be set by Init first.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource
{
    /// <summary>
    /// 跟进记录/带看记录页面
    /// </summary>
    public class RecordInformationPageModel : FenviVex.Common.BasePageModel
    {

        /// <summary>
        /// 跟进记录列表所有值
        /// </summary>
        private ObservableCollection<FollowUpAllValue> _followupallvalue;
        /// <summary>
        /// The collection instance is created once in the constructor and later only cleared and
        /// refilled, so the view learns of new rows through the collection's own change events, not
        /// through this setter.
        /// </summary>
        public ObservableCollection<FollowUpAllValue> Followupallvalue
        {
            get { return _followupallvalue; }
            set
            {
                if (object.Equals(_followupallvalue, value))
                    return;
                _followupallvalue = value;
                RaisePropertyChanged("Followupallvalue");
            }
        }


        /// <summary>
        /// 带看记录列表所有值
        /// </summary>
        private ObservableCollection<LookAllValue> _lookallvalue;
        public ObservableCollection<LookAllValue> Lookallvalue
        {
            get { return _lookallvalue; }
            set
            {
                if (object.Equals(_lookallvalue, value))
                    return;
                _lookallvalue = value;
                RaisePropertyChanged("Lookallvalue");
            }
        }


        /// <summary>
        /// 跟进记录是否为显示状态
        /// </summary>
        private bool _followUpIsVisble;
        /// <summary>
        /// FollowUpIsVisble and LookIsVisble are always assigned as an opposite pair (constructor,
        /// FollowUp, Look), so exactly one list is shown at a time.
        /// </summary>
        public bool FollowUpIsVisble
        {
            get { return _followUpIsVisble; }
            set
            {
                if (_followUpIsVisble == value)
                {
                    return;
                }
                _followUpIsVisble = value;
                RaisePropertyChanged("FollowUpIsVisble");
            }
        }



        /// <summary>
        /// 带看记录是否为显示状态
        /// </summary>
        private bool _lookIsVisble;
        public bool LookIsVisble
        {
            get { return _lookIsVisble; }
            set
            {
                if (_lookIsVisble == value)
                {
                    return;
                }
                _lookIsVisble = value;
                RaisePropertyChanged("LookIsVisble");
            }
        }


        /// <summary>
        /// 跟进记录颜色
        /// </summary>
        private Color _followUpColor;
        /// <summary>
        /// The active tab uses #ffa509 and the inactive one #333333; FollowUp and Look swap the two
        /// values between FollowUpColor and LookColor.
        /// </summary>
        public Color FollowUpColor
        {
            get { return _followUpColor; }
            set
            {
                // Color is a struct, so the default comparer compares values and an identical
                // colour raises no change notification.
                if (EqualityComparer<Color>.Default.Equals(_followUpColor, value))
                    return;
                _followUpColor = value;
                RaisePropertyChanged("FollowUpColor");
            }
        }


        /// <summary>
        /// 带看记录颜色
        /// </summary>
        private Color _lookColor;
        public Color LookColor
        {
            get { return _lookColor; }
            set
            {
                if (EqualityComparer<Color>.Default.Equals(_lookColor, value))
                    return;
                _lookColor = value;
                RaisePropertyChanged("LookColor");
            }
        }


        #region Command

        /// <summary>
        /// 跟进记录
        /// </summary>
        private Command _followUpCommand;
        public Command FollowUpCommand
        {
            get { return _followUpCommand; }
            set
            {
                if (object.Equals(_followUpCommand, value))
                    return;
                _followUpCommand = value;
                RaisePropertyChanged("FollowUpCommand");
            }
        }

        /// <summary>
        /// 带看记录
        /// </summary>
        private Command _lookCommand;
        public Command LookCommand
        {
            get { return _lookCommand; }
            set
            {
                if (object.Equals(_lookCommand, value))
                    return;
                _lookCommand = value;
                RaisePropertyChanged("LookCommand");
            }
        }
        #endregion



        private readonly IRecordService _RecordService;



        /// <summary>
        /// FollowUp and Look both overwrite this with their latest response, so it holds the result
        /// of whichever assignment ran last.
        /// </summary>
        private ReturnResult _record;
        public ReturnResult record
        {
            get { return _record; }
            set
            {
                if (object.Equals(_record, value))
                    return;
                _record = value;
                RaisePropertyChanged("record");
            }
        }


        /// <summary>
        /// Raw deserialized follow-up records; FollowUp maps each one into a FollowUpAllValue row.
        /// </summary>
        private List<Record> _recordList;
        public List<Record> record_list
        {
            get { return _recordList; }
            set
            {
                if (object.Equals(_recordList, value))
                    return;
                _recordList = value;
                RaisePropertyChanged("record_list");
            }
        }


        /// <summary>
        /// Raw deserialized viewing records; Look maps each one into a LookAllValue row.
        /// </summary>
        private List<RecordLook> _recordLook;
        public List<RecordLook> recordLook
        {
            get { return _recordLook; }
            set
            {
                if (object.Equals(_recordLook, value))
                    return;
                _recordLook = value;
                RaisePropertyChanged("recordLook");
            }
        }



        /// <summary>
        /// 流转类型
        /// </summary>
        private string _circulationText;
        public string circulationText
        {
            get { return _circulationText; }
            set
            {
                if (string.Equals(_circulationText, value, StringComparison.Ordinal))
                    return;
                _circulationText = value;
                RaisePropertyChanged("circulationText");
            }
        }



        /// <summary>
        /// 上一个页面传来的特定值
        /// </summary>
        private FollowUpDto _judge;
        /// <summary>
        /// Set only in Init; RealtyID selects the property to query, readCustomerEncounter gates
        /// the viewing list and i picks the list loaded on appearing.
        /// </summary>
        public FollowUpDto judge
        {
            get { return _judge; }
            set
            {
                if (object.Equals(_judge, value))
                    return;
                _judge = value;
                RaisePropertyChanged("judge");
            }
        }


        /// <summary>
        /// The initial state matches the follow-up tab. Both collections are created here so
        /// FollowUp and Look can call Clear without null checks.
        /// </summary>
        public RecordInformationPageModel(IRecordService RecordService)
        {
            _RecordService = RecordService;

            FollowUpIsVisble = true;
            LookIsVisble = false;

            FollowUpColor = Color.FromHex("#ffa509");
            LookColor = Color.FromHex("#333333");

            FollowUpCommand = new Command(FollowUp);
            LookCommand = new Command(Look);

            Followupallvalue = new ObservableCollection<FollowUpAllValue>();
            Lookallvalue = new ObservableCollection<LookAllValue>();


        }


        /// <summary>
        /// Switches to the follow-up tab, loads its records and rebuilds Followupallvalue; the busy
        /// indicator shown first is hidden on every branch, including a null response.
        /// </summary>
        public async void FollowUp()
        {
            ShowBusyIndicator("加载中...");
            FollowUpIsVisble = true;
            LookIsVisble = false;

            FollowUpColor = Color.FromHex("#ffa509");
            LookColor = Color.FromHex("#333333");

            // judge must be non-null here; RealtyID is the only argument sent to the service.
            record = await _RecordService.GetRecrd(judge.RealtyID);
            if (record != null) //请求成功
            {
                // Only returnState 0 with non-null data counts as success; any other state toasts
                // the server's errorMsg and leaves the existing rows in place.
                if (record.returnState == 0 && record.returnData != null) //服务器处理请求成功
                {
                    // returnData is turned back into text with ToString and parsed again, so it
                    // must serialize to a JSON array of Record objects.
                    record_list = JsonConvert.DeserializeObject<List<Record>>(record.returnData.ToString());

                    // Cleared before refilling so repeated taps on the tab do not duplicate rows.
                    Followupallvalue.Clear();

                    // The null check in the loop condition means a null deserialization result
                    // leaves the list empty instead of throwing.
                    for (int i = 0; record_list != null && i < record_list.Count; i++)
                    {
                        FollowUpAllValue followUp = new FollowUpAllValue();

                        var timeText = record_list[i].createDateTime;

                        // The same createDateTime string feeds both display fields, one through
                        // SetDatetime and one through SetTodayDatetime.
                        followUp.TimeYMD = UIFactory.SetDatetime(timeText);
                        followUp.TimeHM = UIFactory.SetTodayDatetime(timeText);
                        followUp.Name = record_list[i].employeeName;
                        followUp.Team = record_list[i].departmentName;
                        followUp.FollowUpContent = record_list[i].content;
                        // The record's realtyValidityName is shown as the row's circulation type.
                        followUp.circulationText = record_list[i].realtyValidityName;

                        Followupallvalue.Add(followUp);
                    }

                    HideBusyIndicator();
                }
                else
                {
                    HideBusyIndicator();
                    ShowToactIndicator(record.errorMsg);
                }
            }
            else
            {
                HideBusyIndicator();
            }
        }

        /// <summary>
        /// Same flow as FollowUp, but for viewing records and behind a permission check.
        /// </summary>
        public async void Look()
        {


            // Without readCustomerEncounter nothing changes: the tab does not switch, no request
            // is sent, and only a toast appears.
            if (judge.readCustomerEncounter)
            {
                ShowBusyIndicator("加载中...");
                FollowUpIsVisble = false;
                LookIsVisble = true;

                FollowUpColor = Color.FromHex("#333333");
                LookColor = Color.FromHex("#ffa509");


                record = await _RecordService.GetRecrdLook(judge.RealtyID);
                if (record != null) //请求成功
                {
                    if (record.returnState == 0 && record.returnData != null) //服务器处理请求成功
                    {

                        // Unlike FollowUp, the rows are cleared before deserializing, so a null
                        // result still leaves an empty list.
                        Lookallvalue.Clear();

                        recordLook = JsonConvert.DeserializeObject<List<RecordLook>>(record.returnData.ToString());

                        if (recordLook != null)
                        {
                            for (int i = 0; i < recordLook.Count; i++)
                            {
                                LookAllValue L = new LookAllValue();

                                // Viewing records carry their time in dateTime rather than
                                // createDateTime; it is split into the same two display fields.
                                var timeText = recordLook[i].dateTime;

                                L.TimeYMD = UIFactory.SetDatetime(timeText);
                                L.TimeHM = UIFactory.SetTodayDatetime(timeText);
                                L.Name = recordLook[i].employeeName;
                                L.Team = recordLook[i].departmentName;

                                Lookallvalue.Add(L);
                            }
                        }

                        HideBusyIndicator();
                    }
                    else
                    {
                        HideBusyIndicator();
                        ShowToactIndicator(record.errorMsg);
                    }
                }
                else
                {
                    HideBusyIndicator();
                }
            }
            else
            {
                ShowToactIndicator("无查看带看记录权限");
            }


        }

        /// <summary>
        /// The `as` cast yields null for any initData that is not a FollowUpDto, which would make
        /// ViewIsAppearing throw when it reads judge.i.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            judge = initData as FollowUpDto;



            // Logs a fixed analytics event name with no extra properties each time the page is
            // initialized.
            UmengAnalytics.TrackEvent("房源列表-二手房默认", null);
        }

        /// <summary>
        /// Runs on every appearance, so the chosen list reloads each time the page is shown again.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);

            // i == 1 loads follow-ups and i == 2 loads viewings; any other value loads nothing and
            // keeps the constructor's follow-up tab state with an empty list.
            if (judge.i == 1)
            {
                FollowUp();
            }
            else if (judge.i == 2)
            {
                Look();
            }

        }

    }

    /// <summary>
    /// 跟进记录所有值
    /// </summary>
    public class FollowUpAllValue
    {
        /// <summary>
        /// 年月日
        /// </summary>
        public string TimeYMD { get; set; }


        /// <summary>
        /// 时分
        /// </summary>
        public string TimeHM { get; set; }

        /// <summary>
        /// 名字
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        public string Team { get; set; }


        /// <summary>
        /// 流转类型
        /// </summary>
        public string circulationText { get; set; }


        /// <summary>
        /// 跟进内容
        /// </summary>
        public string FollowUpContent { get; set; }
    }


    /// <summary>
    /// 带看记录所有值
    /// </summary>
    public class LookAllValue
    {
        /// <summary>
        /// 年月日
        /// </summary>
        public string TimeYMD { get; set; }


        /// <summary>
        /// 时分
        /// </summary>
        public string TimeHM { get; set; }

        /// <summary>
        /// 名字
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        public string Team { get; set; }
    }

}
