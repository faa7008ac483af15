/*
 * Lets a user request a status change for one realty item: navigation data fills display strings,
 * and a bound command posts the request. Init reads the first item of the passed
 * SearchHouseApplyDto into the bound strings. HouseApplyFuncAsync logs an analytics event, checks
 * the network and builds an AddMissionDto from that same item and timeStr. It then sends the DTO
 * through HouseApplyRecordService and either opens the success page or shows the returned error.
 */
using FenviVex.Common;
using FenviVex.Services;
using FreshMvvm;
using System;
using Xamarin.Forms;
using FenviVex.Models;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using FenviVex.Models.ClientSource;

namespace FenviVex.PageModels.HouseApply
{
    public class ApplyForHousePageModel : BasePageModel
    {
        Command houseApplyPost;
        /// <summary>
        /// Bound to the submit action; the constructor sets it to run HouseApplyFuncAsync.
        /// </summary>
        public Command HouseApplyPost
        {
            get => houseApplyPost;
            set
            {
                // Every setter in this class returns early on an equal value, so PropertyChanged
                // is raised only when the value actually changes.
                if (Equals(houseApplyPost, value))
                    return;
                houseApplyPost = value;
                RaisePropertyChanged("HouseApplyPost");
            }
        }

        string _houseCodeAllSttr;
        /// <summary>
        /// Display label built in Init as realty number, " - ", then village name.
        /// </summary>
        public string houseCodeAllSttr
        {
            get => _houseCodeAllSttr;
            set
            {
                if (string.Equals(_houseCodeAllSttr, value))
                    return;
                _houseCodeAllSttr = value;
                RaisePropertyChanged("houseCodeAllSttr");
            }
        }


        string _timeStr;
        /// <summary>
        /// Must hold text that DateTime.Parse accepts before the command runs, because
        /// HouseApplyFuncAsync parses it into the expected approval time.
        /// </summary>
        public string timeStr
        {
            get => _timeStr;
            set
            {
                if (string.Equals(_timeStr, value))
                    return;
                _timeStr = value;
                RaisePropertyChanged("timeStr");
            }
        }



        ObservableCollection<string> _dateList;
        /// <summary>
        /// Filled in the constructor with three relative day labels: today, tomorrow and the day
        /// after tomorrow.
        /// </summary>
        public ObservableCollection<string> DateList
        {
            get => _dateList;
            set
            {
                if (Equals(_dateList, value))
                    return;
                _dateList = value;
                RaisePropertyChanged("DateList");
            }

        }

        int _dateIndex;
        public int DateIndex
        {
            get => _dateIndex;
            set
            {
                if (_dateIndex == value)
                {
                    return;
                }

                _dateIndex = value;
                RaisePropertyChanged("DateIndex");
            }
        }

        string _strRealtyStatusStr;
        public string strRealtyStatusStr
        {
            get => _strRealtyStatusStr;
            set
            {
                if (string.Equals(_strRealtyStatusStr, value))
                    return;
                _strRealtyStatusStr = value;
                RaisePropertyChanged("strRealtyStatusStr");
            }
        }

        string _updateStatusStr;
        public string updateStatusStr
        {
            get => _updateStatusStr;
            set
            {
                if (string.Equals(_updateStatusStr, value))
                    return;
                _updateStatusStr = value;
                RaisePropertyChanged("updateStatusStr");
            }
        }

        string _typeStr;
        public string typeStr
        {
            get => _typeStr;
            set
            {
                if (string.Equals(_typeStr, value))
                    return;
                _typeStr = value;
                RaisePropertyChanged("typeStr");
            }
        }

        SearchHouseApplyDto _model;
        public SearchHouseApplyDto model
        {
            get => _model;
            set
            {
                if (Equals(_model, value))
                    return;
                _model = value;
                RaisePropertyChanged("model");
            }
        }


        public HouseApplyRecordService _service;
        public ApplyForHousePageModel(HouseApplyRecordService meService)
        {
            HouseApplyPost = new Command(HouseApplyFuncAsync);
            // An empty DTO gives bindings a non-null model before Init replaces it.
            model = new SearchHouseApplyDto();
            _service = meService;
            DateList = new ObservableCollection<string>();
            DateList.Add("今天");
            DateList.Add("明天");
            DateList.Add("后天");
            // The field already defaults to 0, so this assignment hits the equality guard and
            // raises no notification.
            DateIndex = 0;
        }

        /// <summary>
        /// When data is passed, it must be a SearchHouseApplyDto with at least one item, since only
        /// items[0] is read.
        /// </summary>
        public override void Init(object returnedData)
        {
            if (returnedData != null)
            {
                model = returnedData as SearchHouseApplyDto;
                typeStr = model.items[0].strRealtyType;
                houseCodeAllSttr = model.items[0].realtyNum + " - " + model.villageName;
                strRealtyStatusStr = model.items[0].strRealtyStatus;
                // Same wording that HouseApplyFuncAsync rebuilds as the mission description, for
                // example the current status followed by "changed to circulating".
                updateStatusStr = "将  " + strRealtyStatusStr + "  变更为  流通";
            }
        }


        /// <summary>
        /// Data passes from model.items[0] and timeStr into an AddMissionDto, which the service
        /// posts; ReturnState decides between navigation and a toast.
        /// </summary>
        public async void HouseApplyFuncAsync()
        {
            // The event is recorded before the network check, so it is logged even when the
            // request is never sent.
            UmengAnalytics.TrackEvent("房源申请-发起申请", new Dictionary<string, string>() { { "房源编号", model.items[0].realtyID.ToString() } });
            var isNetWork = await CheckNetWork(true);
            if (isNetWork)
            {
                var inputDto = new AddMissionDto()
                {
                    SourceID = model.items[0].realtyID,
                    ExpectedApprovedDateTime = DateTime.Parse(timeStr),
                    MissionDescription = "将  " + model.items[0].strRealtyStatus + "  变更为  流通"
                };
                // The service call is awaited only after CheckNetWork reports a connection.
                AddHouseApplyOutPutDto dto = await _service.PostHouseApply(inputDto);
                // A ReturnState of 0 is treated as success; any other value shows the server's
                // ErrorMsg instead.
                if (dto.ReturnState == 0)
                {
                    await CoreMethods.PushPageModel<HouseApplySuccessPageModel>(true);
                }
                else
                {
                    ShowToactIndicator(dto.ErrorMsg);
                }
            }
        }
    }
}
