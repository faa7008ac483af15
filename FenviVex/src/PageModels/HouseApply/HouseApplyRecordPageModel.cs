/*
 * Loads the user's house circulation application records from the record service into a bindable
 * list, once in Init and again on pull-to-refresh. Both paths turn each returned record into a new
 * HouseApplyRecordItem with a formatted creation time, a processed or pending label and a matching
 * colour. Init appends to the collection made in the constructor, while refresh first swaps in a
 * fresh one. TipVisible marks an empty result and IsRefreshing drives the refresh indicator.
 * Tapping a row hands that record to the detail page model, whose Init reads both of the record's
 * dates.
 */
using System.Collections.ObjectModel;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services;
using Xamarin.Forms;
using System;

namespace FenviVex.PageModels.HouseApply
{
    /// <summary>
    /// 房源流通申请记录
    /// </summary>
    public class HouseApplyRecordPageModel : BasePageModel
    {
        #region 属性或方法
        /// <summary>
        /// Backing field for the refresh command; FreshFuncAsync is the handler the view invokes to
        /// reload the list.
        /// </summary>
        private Command _houseApplyRecordListFreshCommand;
        /// <summary>
        /// 刷新房源流通申请记录列表
        /// </summary>
        public Command HouseApplyRecordListFreshCommand
        {
            get { return _houseApplyRecordListFreshCommand; }
            set
            {
                if (object.Equals(_houseApplyRecordListFreshCommand, value))
                {
                    return;
                }
                _houseApplyRecordListFreshCommand = value;
                RaisePropertyChanged(() => HouseApplyRecordListFreshCommand);
            }
        }

        /// <summary>
        /// Rows shown in the list; Init adds into the current instance, while FreshFuncAsync swaps
        /// in a new instance before loading.
        /// </summary>
        private ObservableCollection<HouseApplyRecordItem> _houseApplyRecordListData;
        /// <summary>
        /// 房源流通申请记录列表
        /// </summary>
        public ObservableCollection<HouseApplyRecordItem> HouseApplyRecordListData
        {
            get { return _houseApplyRecordListData; }
            set
            {
                if (object.Equals(_houseApplyRecordListData, value))
                {
                    return;
                }
                _houseApplyRecordListData = value;
                RaisePropertyChanged(() => HouseApplyRecordListData);
            }
        }

        
        /// <summary>
        /// Only ever set to false in this class, once a load returns at least one record.
        /// </summary>
        private bool isFooterShow;
        /// <summary>
        /// 是否显示底部提示
        /// </summary>
        public bool IsFooterShow
        {
            get { return isFooterShow; }
            set
            {
                if (isFooterShow == value)
                {
                    return;
                }
                isFooterShow = value;
                RaisePropertyChanged(() => IsFooterShow);
            }
        }

        private string footerLabel;

        public string FooterLabel
        {
            get { return footerLabel; }
            set
            {
                if (string.Equals(footerLabel, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                footerLabel = value;
                RaisePropertyChanged(() => FooterLabel);
            }
        }

        /// <summary>
        /// True when a response holds no records, false as soon as one arrives; Init also sets it
        /// for a null response.
        /// </summary>
        private bool tipVisible;

        public bool TipVisible
        {
            get { return tipVisible; }
            set
            {
                if (tipVisible == value)
                {
                    return;
                }
                tipVisible = value;
                RaisePropertyChanged(() => TipVisible);
            }
        }


        /// <summary>
        /// Last raw service response; it may become null after a call, which is why both loaders
        /// check it before reading ReturnData.
        /// </summary>
        private OutPutDto _output;
        /// <summary>
        /// 输出模型
        /// </summary>
        public OutPutDto output
        {
            get { return _output; }
            set
            {
                if (object.Equals(_output, value))
                {
                    return;
                }
                _output = value;
                RaisePropertyChanged(() => output);
            }
        }

        /// <summary>
        /// Reassigned for every mapped record, so after a load it holds the last row; a refresh
        /// resets it to an empty item first.
        /// </summary>
        private HouseApplyRecordItem _recordItem;


        public HouseApplyRecordItem RecordItem
        {
            get
            {
                return _recordItem;
            }

            set
            {
                if (object.Equals(_recordItem, value))
                {
                    return;
                }
                _recordItem = value;
                RaisePropertyChanged(() => RecordItem);
            }
        }

        /// <summary>
        /// Reflects whether a refresh is running; FreshFuncAsync sets it and always clears it in
        /// its finally block.
        /// </summary>
        private bool _isRefreshing;

        /// <summary>
        ///是否正在刷新
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }

            set
            {
                if (_isRefreshing == value)
                {
                    return;
                }
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }


        /// <summary>
        /// Supplies GetRealtyStatusApplys, the single call both loaders use to fetch the records.
        /// </summary>
        private IHouseApplyRecordService _meService;


        #endregion
        /// <summary>
        /// Creating the collection here lets Init add rows without a null check, and starting
        /// IsRefreshing as false keeps the indicator off until a refresh begins.
        /// </summary>
        public HouseApplyRecordPageModel(IHouseApplyRecordService meService)
        {
            _meService = meService;
            output = new OutPutDto();
            // This command is assigned twice; the second assignment is equal to neither... the
            // setter replaces it and raises a change each time, leaving the last one bound.
            HouseApplyRecordListFreshCommand = new Command(FreshFuncAsync);
            RecordItem = new HouseApplyRecordItem();
            HouseApplyRecordListFreshCommand = new Command(FreshFuncAsync);
            IsRefreshing = false;
            HouseApplyRecordListData = new ObservableCollection<HouseApplyRecordItem>();
        }
        /// <summary>
        /// Pull-to-refresh handler. It replaces the collection with a new one rather than clearing
        /// it, so the view rebinds through the property change.
        /// </summary>
        public async void FreshFuncAsync()
        {
            // The try also covers the network check; any exception, such as a null CreateDateTime
            // reaching .Value during mapping, is swallowed and the rows added before it stay
            // listed.
            try
            {
            var IsNet = await CheckNetWork(true);
            // Without a network nothing is reset, so the rows already shown remain in place.
            if (IsNet)
            {
                // IsRefreshing is reset once the request ends, whether it returns data, returns
                // null or throws.
                IsRefreshing = true;
                output = new OutPutDto();
                RecordItem = new HouseApplyRecordItem();
                HouseApplyRecordListData = new ObservableCollection<HouseApplyRecordItem>();
                // The response replaces the placeholder OutPutDto set just above; a null result
                // skips all mapping.
                output = await _meService.GetRealtyStatusApplys();

                if (output != null && output.ReturnData != null)
                {
                    IsRefreshing = false;
                    // A response with zero records keeps the new empty collection, so the list
                    // clears and the tip shows.
                    if (output.ReturnData.Count > 0)
                    {
                        TipVisible = false;
                        foreach (var item in output.ReturnData)
                        {
                            // Completed equal to 1 means processed and is shown in black; every
                            // other value counts as pending and is shown in red.
                            HouseApplyRecordItem itemTmp = new HouseApplyRecordItem
                            {
                                SourceNum = item.SourceNum,
                                SourceID = item.SourceID,
                                CreateDateTime = item.CreateDateTime,
                                CreateDateTimeStr = item.CreateDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),
                                ExpectedApprovedDateTime = item.ExpectedApprovedDateTime,
                                ID = item.ID,
                                CompletedStr = item.Completed == 1 ? "已处理" : "未处理",
                                CompletedMemo = item.CompletedMemo,
                                MissionDescription = item.MissionDescription,
                                isRed = item.Completed == 1 ? Color.Black : Color.Red
                            };
                            // RecordItem ends up holding the last record added.
                            RecordItem = itemTmp;
                            // The new collection is filled one item at a time, so each Add raises
                            // a collection change on the freshly bound list.
                            HouseApplyRecordListData.Add(RecordItem);
                        }
                        IsFooterShow = false;
                    }
                    else {
                        // The empty tip is shown only for an empty list; a null response leaves
                        // the previous tip state as is, unlike Init.
                        TipVisible = true;
                    }
                }
            }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every path, including no network and exceptions, so the indicator never
                // stays on after this method ends.
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// First load, run on navigation; unlike the refresh it shows a loading overlay and does
        /// not touch IsRefreshing.
        /// </summary>
        public async override void Init(object initData)
        {
            base.Init(initData);
            try
            {
                var IsNet = await CheckNetWork(true);
                if (IsNet)
                {
                    // Disposing the object from ShowLoading ends the overlay once the call
                    // finishes, whether it returns or throws.
                    using (ExtMethods.ShowLoading("加载中")) {
                        // Init appends to the collection created in the constructor; it does not
                        // clear it, so a second Init would duplicate rows.
                        output = await _meService.GetRealtyStatusApplys();
                    }
                    if(output !=null && output.ReturnData !=null)
                    {
                        // The busy indicator is hidden here as soon as a usable response arrives,
                        // and again in finally.
                        HideBusyIndicator();
                        if (output.ReturnData.Count > 0)
                        {
                            TipVisible = false;
                            // Same mapping as the refresh: for example Completed 1 gives "已处理" in
                            // black, while Completed 0 or 2 gives "未处理" in red.
                            foreach (var item in output.ReturnData)
                            {
                                HouseApplyRecordItem itemTmp = new HouseApplyRecordItem
                                {
                                    SourceNum = item.SourceNum,
                                    SourceID = item.SourceID,
                                    CreateDateTime = item.CreateDateTime,
                                    CreateDateTimeStr = item.CreateDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),
                                    ExpectedApprovedDateTime = item.ExpectedApprovedDateTime,
                                    ID = item.ID,
                                    CompletedStr = item.Completed == 1 ? "已处理" : "未处理",
                                    CompletedMemo = item.CompletedMemo,
                                    MissionDescription = item.MissionDescription,
                                    isRed = item.Completed == 1 ? Color.Black : Color.Red
                                };
                                RecordItem = itemTmp;
                                HouseApplyRecordListData.Add(RecordItem);
                            }
                            // The bottom hint is hidden once at least one record has been listed.
                            IsFooterShow = false;
                        }
                        else
                        {
                            TipVisible = true;
                        }
                    }
                    else
                    {
                        // A null response shows the same tip as an empty list, so a failed load
                        // reads as "no records".
                        TipVisible = true;
                    }
                    
                }
            }
            catch (Exception)
            {
                // An exception here, for instance from a record with a null CreateDateTime, leaves
                // only the rows mapped before it and no tip.
                HideBusyIndicator();
            }
            finally
            {
                // Runs after every path, including no network, so the busy indicator is hidden
                // however Init ends.
                HideBusyIndicator();
            }
        }

        /// <summary>
        /// 进入房源流通申请记录详情
        /// </summary>
        /// <param name="item">参数</param>
        public void GoDetail(HouseApplyRecordItem item)
        {
            // Passes the row object itself to the detail page, whose Init reads
            // CreateDateTime.Value and ExpectedApprovedDateTime.Value outside its try, so a row
            // lacking either date throws there; the animation flag comes from this.Animate.
            this.CoreMethods.PushPageModel<HouseApplyRecordDetailPageModel>(item, false, this.Animate);
        }
    }
}
