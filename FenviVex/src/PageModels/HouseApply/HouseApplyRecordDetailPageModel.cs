/*
 * Shows one house circulation application record together with the current state of the house it
 * refers to. Init first copies display strings from the passed-in HouseApplyRecordItem. If the
 * network is available, it then fetches the second-hand house detail by the record's SourceID. It
 * maps the first returned field's realtyStatus and realtyType onto display labels and decides
 * whether the detail link is shown. ToHouseDetail opens the full house page using the realtyID of
 * the loaded field. Until a fetch succeeds, that field is the empty Field created in the
 * constructor.
 */
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using FenviVex.Services;
using System;
using System.Linq;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseApply
{
    /// <summary>
    /// 房源流通申请记录详情
    /// </summary>
    public class HouseApplyRecordDetailPageModel : BasePageModel
    {
        #region 属性
        /// <summary>
        /// Each string property compares values with CurrentCulture and skips the notification when
        /// the value is unchanged.
        /// </summary>
        private string houseCodeStr;
        /// <summary>
        /// 房源编号
        /// </summary>
        public string HouseCodeStr
        {
            get { return houseCodeStr; }
            set
            {
                if (string.Equals(houseCodeStr, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                houseCodeStr = value;
                RaisePropertyChanged(() => HouseCodeStr);
            }
        }

        private string _houseTypeStr;
        /// <summary>
        /// 房源类型
        /// </summary>
        public string HouseTypeStr
        {
            get { return _houseTypeStr; }
            set
            {
                if (string.Equals(_houseTypeStr, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                _houseTypeStr = value;
                RaisePropertyChanged(() => HouseTypeStr);
            }
        }

        /// <summary>
        /// Built in the constructor and bound to ToHouseDetailFunc, which navigates using
        /// item.realtyID.
        /// </summary>
        private Command toHouseDetail;
        /// <summary>
        /// 进入房源详情
        /// </summary>
        public Command ToHouseDetail
        {
            get { return toHouseDetail; }
            set
            {
                if (object.Equals(toHouseDetail, value))
                {
                    return;
                }
                toHouseDetail = value;
                RaisePropertyChanged(() => ToHouseDetail);
            }
        }

        private string _applyTimeStr;
        /// <summary>
        /// 申请时间
        /// </summary>
        public string ApplyTimeStr
        {
            get { return _applyTimeStr; }
            set
            {
                if (string.Equals(_applyTimeStr, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                _applyTimeStr = value;
                RaisePropertyChanged(() => ApplyTimeStr);
            }
        }

        private string actionTimeStr;
        /// <summary>
        /// 预计通过时间
        /// </summary>
        public string ActionTimeStr
        {
            get { return actionTimeStr; }
            set
            {
                if (string.Equals(actionTimeStr, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                actionTimeStr = value;
                RaisePropertyChanged(() => ActionTimeStr);
            }
        }

        private string actionProgressStr;
        /// <summary>
        /// 审核进度
        /// </summary>
        public string ActionProgressStr
        {
            get { return actionProgressStr; }
            set
            {
                if (string.Equals(actionProgressStr, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                actionProgressStr = value;
                RaisePropertyChanged(() => ActionProgressStr);
            }
        }

        private string actionIdeaStr;
        /// <summary>
        /// 理由说明
        /// </summary>
        public string ActionIdeaStr
        {
            get { return actionIdeaStr; }
            set
            {
                if (string.Equals(actionIdeaStr, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                actionIdeaStr = value;
                RaisePropertyChanged(() => ActionIdeaStr);
            }
        }

        /// <summary>
        /// Filled only by the realtyStatus switch in Init; it stays null when the status is null or
        /// outside 0 to 4.
        /// </summary>
        private string _status;
        /// <summary>
        /// 房源状态
        /// </summary>
        public string houseStatus
        {
            get { return _status; }
            set
            {
                if (string.Equals(_status, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                _status = value;
                RaisePropertyChanged(() => houseStatus);
            }
        }

        /// <summary>
        /// Holds the field of the first detail record returned by GetHouseDetail.
        /// </summary>
        private Field _Model;
        /// <summary>
        /// 房源详情字段
        /// </summary>
        public Field item
        {
            get { return _Model; }
            set
            {
                if (object.Equals(_Model, value))
                {
                    return;
                }
                _Model = value;
                RaisePropertyChanged(() => item);
            }
        }

        /// <summary>
        /// True only when houseStatus is "流通"; any other status label, or none, gives false.
        /// </summary>
        private bool _DetailShow;

        public bool DetailShow
        {
            get { return _DetailShow; }
            set
            {
                if (_DetailShow == value)
                {
                    return;
                }
                _DetailShow = value;
                RaisePropertyChanged(() => DetailShow);
            }
        }


        private HouseApplyRecordItem _model;
        /// <summary>
        /// 从外面传过来的实体
        /// </summary>
        public HouseApplyRecordItem model
        {
            get { return _model; }
            set
            {
                if (object.Equals(_model, value))
                {
                    return;
                }
                _model = value;
                RaisePropertyChanged(() => model);
            }
        }

        private IHouseSourceService _houseSourceService;


        #endregion

        /// <summary>
        /// Gives model and item non-null defaults before Init replaces them.
        /// </summary>
        public HouseApplyRecordDetailPageModel(IHouseSourceService houseSourceService)
        {
            ToHouseDetail = new Command(ToHouseDetailFunc);
            model = new HouseApplyRecordItem();
            item = new Field();
            _houseSourceService = houseSourceService;
        }

        public async override void Init(object initData)
        {
            base.Init(initData);
            // Init expects a HouseApplyRecordItem with CreateDateTime and ExpectedApprovedDateTime
            // set. These lines run before the try block, so its catch does not cover them.
            model = initData as HouseApplyRecordItem;
            // The format is a four-digit year, two-digit month and day, and 24-hour time to the
            // second. The expected approval line below keeps only the date part.
            ApplyTimeStr = model.CreateDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
            ActionTimeStr = model.ExpectedApprovedDateTime.Value.ToString("yyyy-MM-dd");
            ActionProgressStr = model.CompletedStr;
            // A null or empty description is shown as "无".
            ActionIdeaStr = string.IsNullOrEmpty(model.MissionDescription) ? "无" : model.MissionDescription; ;
            try
            {
                var IsNet = await CheckNetWork(true);
                if (IsNet)
                {
                    SecondHandHouseDetailDto houseDetailModel = new SecondHandHouseDetailDto();
                    using (ExtMethods.ShowLoading("加载中")){
                        // SourceID is cast to int, and the query always asks for the second-hand
                        // trade type.
                        houseDetailModel = await _houseSourceService.GetHouseDetail(new HouseParm { RealtyID = (int)model.SourceID, TradeType = (int)TradeTypeEnum.SecondHand });
                    }
                    // Only the first returned record is used. The Count check guarantees that
                    // FirstOrDefault below is not null.
                    if(houseDetailModel !=null && houseDetailModel.returnData != null && houseDetailModel.returnData.Count > 0)
                    {
                        item = houseDetailModel.returnData.FirstOrDefault().field;
                        // When realtyStatus is null, nothing below runs, so the house code, type
                        // and status labels keep their previous values.
                        if (item.realtyStatus != null)
                        {
                            // Statuses 0 to 4 each map to one label. Any other value leaves
                            // houseStatus unchanged, which then makes DetailShow false.
                            switch (item.realtyStatus) {
                                case 0:
                                    this.houseStatus= "流通";
                                    break;
                                case 1:
                                    this.houseStatus = "暂停";
                                    break;
                                case 2:
                                    this.houseStatus = "带租约暂停";
                                    break;
                                case 3:
                                    this.houseStatus = "我司成交";
                                    break;
                                case 4:
                                    this.houseStatus = "他司成交";
                                    break;
                            }
                            // Example: realtyStatus 0 gives "流通" and DetailShow true. realtyStatus
                            // 3 gives "我司成交" and DetailShow false.
                            if (this.houseStatus == "流通")
                            {
                                DetailShow = true;
                            }
                            else {
                                DetailShow = false;
                            }
                            // Example: realtyNum "A1" and communityName "B" give "A1 - B".
                            this.HouseCodeStr = item.realtyNum + " - " + item.communityName;
                            // For 1201 the label depends on useType: 0 gives "住宅" and any other
                            // value gives "别墅". This matches the useType values written by the
                            // property picker page. Unlisted realtyType values leave HouseTypeStr
                            // unchanged.
                            switch (item.realtyType){
                                case 1201:
                                    this.HouseTypeStr = item.useType == 0 ? "住宅" : "别墅";
                                    break;
                                case 1202:
                                    this.HouseTypeStr = "商铺";
                                    break;
                                case 1203:
                                    this.HouseTypeStr = "写字楼";
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception is swallowed after the indicator is hidden, and the finally block
                // hides it again.
                HideBusyIndicator();
            }
            finally
            {
                HideBusyIndicator();
            }
        }

        /// <summary>
        /// 跳转房源详情
        /// </summary>
        public void ToHouseDetailFunc()
        {
            // Only RealtyID is set on the house passed on. HasDetail is false, and the loaded
            // detail is not handed over.
            SecondHandHouse houseTmp = new SecondHandHouse();
            houseTmp.RealtyID = (int)item.realtyID;
            var houseDetailTmp = new HouseDetailInput {
                HasDetail = false,
                SimpleDetail= houseTmp
            };
            // Pushes the second-hand house detail page with the minimal input.
            this.CoreMethods.PushPageModel<SecondHandDetailPageModel>(houseDetailTmp, false, true);
        }
    }
}
