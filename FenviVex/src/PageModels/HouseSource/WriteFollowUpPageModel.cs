/*
 * Lets a user write a follow-up record for a house listing and submit it. Init takes a FollowUpDto
 * and then loads picker data. FillingList turns that data into display-string lists and preselects
 * the first entry of each. Tag commands toggle selection flags and append tag text to the editor.
 * BtnCommand runs ReturnBtn, which checks the text, maps the chosen strings back to keys through
 * the cached _pickerData, and overrides trade and business type from the house detail. It then
 * submits on a background task and, on success, shows a success indicator, pops the page and
 * broadcasts a message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using AsNum.XFControls;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenviVex.PageModels.HouseSource
{
    /// <summary>
    /// Page model bound to the write-follow-up page; every property setter returns early when the
    /// new value equals the current one, so PropertyChanged is raised only on a real change.
    /// </summary>
    public class WriteFollowUpPageModel : BasePageModel
    {
        /// <summary>
        /// Tag-button commands; the constructor wires each one to its matching tag method, which
        /// toggles a flag and appends the tag's text to the editor.
        /// </summary>
        private Command _returnVisitLableCommand;
        public Command ReturnVisitLableCommand
        {
            get { return _returnVisitLableCommand; }
            set
            {
                if (object.Equals(_returnVisitLableCommand, value))
                    return;
                _returnVisitLableCommand = value;
                RaisePropertyChanged("ReturnVisitLableCommand");
            }
        }

        private Command _stopLableCommand;
        public Command StopLableCommand
        {
            get { return _stopLableCommand; }
            set
            {
                if (object.Equals(_stopLableCommand, value))
                    return;
                _stopLableCommand = value;
                RaisePropertyChanged("StopLableCommand");
            }
        }

        private Command _oKLableCommand;
        public Command OKLableCommand
        {
            get { return _oKLableCommand; }
            set
            {
                if (object.Equals(_oKLableCommand, value))
                    return;
                _oKLableCommand = value;
                RaisePropertyChanged("OKLableCommand");
            }
        }

        private Command _otherOKLableCommand;
        public Command OtherOKLableCommand
        {
            get { return _otherOKLableCommand; }
            set
            {
                if (object.Equals(_otherOKLableCommand, value))
                    return;
                _otherOKLableCommand = value;
                RaisePropertyChanged("OtherOKLableCommand");
            }
        }

        private Command _contractNegotiationLableCommand;
        public Command ContractNegotiationLableCommand
        {
            get { return _contractNegotiationLableCommand; }
            set
            {
                if (object.Equals(_contractNegotiationLableCommand, value))
                    return;
                _contractNegotiationLableCommand = value;
                RaisePropertyChanged("ContractNegotiationLableCommand");
            }
        }
        #region 跟进标签状态
        /// <summary>
        /// The flags only drive the selected look of each tag; clearing a flag never removes the
        /// text its earlier tap appended.
        /// </summary>
        private bool _isSelectedReturnVisitLable;
        /// <summary>
        /// 选中的回访标签
        /// </summary>
        public bool IsSelectedReturnVisitLable
        {
            get { return _isSelectedReturnVisitLable; }
            set
            {
                if (_isSelectedReturnVisitLable == value)
                    return;
                _isSelectedReturnVisitLable = value;
                RaisePropertyChanged("IsSelectedReturnVisitLable");
            }
        }

        private bool _isSelectedStopLable;
        /// <summary>
        /// 选中的暂停标签
        /// </summary>
        public bool IsSelectedStopLable
        {
            get { return _isSelectedStopLable; }
            set
            {
                if (_isSelectedStopLable == value)
                    return;
                _isSelectedStopLable = value;
                RaisePropertyChanged("IsSelectedStopLable");
            }
        }

        private bool _isSelectedOKLable;
        /// <summary>
        /// 选中的成交标签
        /// </summary>
        public bool IsSelectedOKLable
        {
            get { return _isSelectedOKLable; }
            set
            {
                if (_isSelectedOKLable == value)
                    return;
                _isSelectedOKLable = value;
                RaisePropertyChanged("IsSelectedOKLable");
            }
        }
        private bool _isSelectedOtherOKLable;
        /// <summary>
        /// 选中的他司成交标签
        /// </summary>
        public bool IsSelectedOtherOKLable
        {
            get { return _isSelectedOtherOKLable; }
            set
            {
                if (_isSelectedOtherOKLable == value)
                    return;
                _isSelectedOtherOKLable = value;
                RaisePropertyChanged("IsSelectedOtherOKLable");
            }
        }

        private bool _isSelectedContractNegotiationLable;
        /// <summary>
        /// 选中的合同洽谈标签
        /// </summary>
        public bool IsSelectedContractNegotiationLable
        {
            get { return _isSelectedContractNegotiationLable; }
            set
            {
                if (_isSelectedContractNegotiationLable == value)
                    return;
                _isSelectedContractNegotiationLable = value;
                RaisePropertyChanged("IsSelectedContractNegotiationLable");
            }
        }
        #endregion

        /// <summary>
        /// Record service used both to fetch the picker data in FillingList and to submit the
        /// follow-up in ReturnBtn.
        /// </summary>
        public IRecordService _service;

        /// <summary>
        /// Created empty in the constructor; FillingList in this class fills
        /// HouseSourceValidityTypes, not this collection.
        /// </summary>
        private ObservableCollection<Dictionary<int, string>> _effectiveCirculationHousingPickerList;
        /// <summary>
        /// 有效流通房源待选列表
        /// </summary>
        public ObservableCollection<Dictionary<int, string>> EffectiveCirculationHousingPickerList
        {
            get { return _effectiveCirculationHousingPickerList; }
            set
            {
                if (object.Equals(_effectiveCirculationHousingPickerList, value))
                    return;
                _effectiveCirculationHousingPickerList = value;
                RaisePropertyChanged("EffectiveCirculationHousingPickerList");
            }
        }

        /// <summary>
        /// Display strings copied in order from _pickerData.realtyValidity; ReturnBtn turns the
        /// selected string back into its key by matching it against the same source list.
        /// </summary>
        private ObservableCollection<string> _houseSourceValidityTypes;
        /// <summary>
        /// 房源有效性类型的列表
        /// </summary>
        public ObservableCollection<string> HouseSourceValidityTypes
        {
            get { return _houseSourceValidityTypes; }
            set
            {
                if (object.Equals(_houseSourceValidityTypes, value))
                    return;
                _houseSourceValidityTypes = value;
                RaisePropertyChanged("HouseSourceValidityTypes");
            }
        }


        /// <summary>
        /// Holds the display text, not the key; ReturnBtn looks up the key by string equality and
        /// takes the first match.
        /// </summary>
        private string _selectedHouseSourceValidityType;
        public string SelectedHouseSourceValidityType
        {
            get { return _selectedHouseSourceValidityType; }
            set
            {
                if (String.Equals(_selectedHouseSourceValidityType, value))
                    return;
                _selectedHouseSourceValidityType = value;
                RaisePropertyChanged("SelectedHouseSourceValidityType");
            }
        }

        /// <summary>
        /// Selected follow-up type as display text; ReturnBtn resolves it to a followRegisterType
        /// key in the same way.
        /// </summary>
        private string _selectedFollowUpTypes;
        public string SelectedFollowUpTypes
        {
            get { return _selectedFollowUpTypes; }
            set
            {
                if (String.Equals(_selectedFollowUpTypes, value))
                    return;
                _selectedFollowUpTypes = value;
                RaisePropertyChanged("SelectedFollowUpTypes");
            }
        }


        /// <summary>
        /// Created empty in the constructor; FillingList fills FollowUpTypes instead.
        /// </summary>
        private ObservableCollection<Dictionary<int, string>> _followUpTypePickerList;
        /// <summary>
        /// 待选的跟进类型
        /// </summary>
        public ObservableCollection<Dictionary<int, string>> FollowUpTypePickerList
        {
            get { return _followUpTypePickerList; }
            set
            {
                if (object.Equals(_followUpTypePickerList, value))
                    return;
                _followUpTypePickerList = value;
                RaisePropertyChanged("FollowUpTypePickerList");
            }
        }
        /// <summary>
        /// Display strings copied from _pickerData.followRegisterType; filled only when
        /// realtyValidity is also non-empty, because both loops share one guard.
        /// </summary>
        private ObservableCollection<string> _followUpTypes;
        /// <summary>
        /// 跟进类型的列表
        /// </summary>
        public ObservableCollection<string> FollowUpTypes
        {
            get { return _followUpTypes; }
            set
            {
                if (object.Equals(_followUpTypes, value))
                    return;
                _followUpTypes = value;
                RaisePropertyChanged("FollowUpTypes");
            }
        }


        /// <summary>
        /// Cached result of GetPickerData, kept so ReturnBtn can translate display strings into
        /// keys; if it is null, the update's realtyValidity and followRegisterType keep their
        /// default of 0.
        /// </summary>
        private PickerData _pickerData;

        /// <summary>
        /// Free-text follow-up body; tag taps append to it and CheckContent rejects it when it is
        /// null, empty or whitespace.
        /// </summary>
        private string _editorText;
        public string EditorText
        {
            get { return _editorText; }
            set
            {
                if (String.Equals(_editorText, value))
                    return;
                _editorText = value;
                RaisePropertyChanged("EditorText");
            }
        }

        /// <summary>
        /// Starts true in the constructor and is set false by any tag tap; in the shown code,
        /// typing alone does not change it.
        /// </summary>
        private bool _editorPlaceholderIsVisible;
        public bool EditorPlaceholderIsVisible
        {
            get { return _editorPlaceholderIsVisible; }
            set
            {
                if (_editorPlaceholderIsVisible == value)
                    return;
                _editorPlaceholderIsVisible = value;
                RaisePropertyChanged("EditorPlaceholderIsVisible");
            }
        }

        private Command _btnCommand;
        public Command BtnCommand
        {
            get { return _btnCommand; }
            set
            {
                if (object.Equals(_btnCommand, value))
                    return;
                _btnCommand = value;
                RaisePropertyChanged("BtnCommand");
            }
        }

        /// <summary>
        /// Passed in through Init; supplies auditSourceID, and the fallback businessType and
        /// tradeType used when the house detail has no data.
        /// </summary>
        private FollowUpDto _dto;

        public FollowUpDto dto
        {
            get { return _dto; }
            set
            {
                if (object.Equals(_dto, value))
                    return;
                _dto = value;
                RaisePropertyChanged("dto");
            }
        }

        /// <summary>
        /// Copied from dto in Init.
        /// </summary>
        private bool _isForce;

        public bool IsForce
        {
            get { return _isForce; }
            set
            {
                if (_isForce == value)
                    return;
                _isForce = value;
                RaisePropertyChanged("IsForce");
            }
        }

        private IHouseSourceService _houseSourceService;
        /// <summary>
        /// Collections must exist before Init runs, because FillingList only calls Add on them and
        /// never creates them.
        /// </summary>
        public WriteFollowUpPageModel(IRecordService service, IHouseSourceService houseSourceService)
        {
            _service = service;
            _houseSourceService = houseSourceService;
            EffectiveCirculationHousingPickerList = new ObservableCollection<Dictionary<int, string>>();
            FollowUpTypePickerList = new ObservableCollection<Dictionary<int, string>>();
            HouseSourceValidityTypes = new ObservableCollection<string>();
            FollowUpTypes = new ObservableCollection<string>();
            ReturnVisitLableCommand = new Command(ReturnVisitLable);
            StopLableCommand = new Command(StopLable);
            OKLableCommand = new Command(OKLable);
            OtherOKLableCommand = new Command(OtherOKLable);
            ContractNegotiationLableCommand = new Command(ContractNegotiationLable);
            IsSelectedReturnVisitLable = false;
            IsSelectedStopLable = false;
            IsSelectedOKLable = false;
            IsSelectedOtherOKLable = false;
            IsSelectedContractNegotiationLable = false;
            BtnCommand = new Command(ReturnBtn);
            EditorPlaceholderIsVisible = true;
        }

        /// <summary>
        /// initData must be a FollowUpDto; the as cast gives null otherwise, and reading
        /// dto.IsForce on the next line would then throw.
        /// </summary>
        public override async void Init(object initData)
        {
            dto = initData as FollowUpDto;

            IsForce = dto.IsForce;
            await FillingList();

        }

        /// <summary>
        /// 回访标签点击事件
        /// </summary>
        public void ReturnVisitLable()
        {
            // Flag toggling and text appending are independent: two taps leave the flag false but
            // EditorText ends with "回访,回访,".
            IsSelectedReturnVisitLable = !IsSelectedReturnVisitLable;
            EditorText += "回访,";
            EditorPlaceholderIsVisible = false;
        }
        /// <summary>
        /// 暂停标签的点击事件
        /// </summary>
        public void StopLable()
        {
            // Same pattern as the return-visit tag: toggle the flag, append this tag's text plus a
            // comma, hide the placeholder.
            IsSelectedStopLable = !IsSelectedStopLable;
            EditorText += "暂停,";
            EditorPlaceholderIsVisible = false;
        }
        /// <summary>
        /// 成交标签的点击事件
        /// </summary>
        public void OKLable()
        {
            // Same toggle-and-append pattern; every tap appends the text, whatever the flag's new
            // state.
            IsSelectedOKLable = !IsSelectedOKLable;
            EditorText += "成交,";
            EditorPlaceholderIsVisible = false;
        }
        /// <summary>
        /// 他司成交标签的点击事件
        /// </summary>
        public void OtherOKLable()
        {
            // Same toggle-and-append pattern for this tag.
            IsSelectedOtherOKLable = !IsSelectedOtherOKLable;
            EditorText += "他司成交,";
            EditorPlaceholderIsVisible = false;
        }

        /// <summary>
        /// 合同洽谈的点击事件
        /// </summary>
        public void ContractNegotiationLable()
        {
            // Same toggle-and-append pattern; tags pile up in tap order, e.g. tapping this and
            // then the stop tag gives "合同洽谈,暂停,".
            IsSelectedContractNegotiationLable = !IsSelectedContractNegotiationLable;
            EditorText += "合同洽谈,";
            EditorPlaceholderIsVisible = false;
        }

        /// <summary>
        /// 填充页面
        /// </summary>
        /// <returns></returns>
        public async Task FillingList()
        {
            // Lists are appended to, never cleared, so they hold exactly one copy of the data only
            // when this runs once on fresh collections.
            _pickerData = await _service.GetPickerData();
            if (_pickerData != null && _pickerData.realtyValidity.Count > 0)
            {
                for (int i = 0; i < _pickerData.realtyValidity.Count; i++)
                {
                    HouseSourceValidityTypes.Add(_pickerData.realtyValidity[i].value);
                }
                for (int i = 0; i < _pickerData.followRegisterType.Count; i++)
                {
                    FollowUpTypes.Add(_pickerData.followRegisterType[i].value);
                }
            }
            // Preselects the first entry: with realtyValidity values [A, B],
            // SelectedHouseSourceValidityType becomes A, so the null fallbacks in ReturnBtn apply
            // only when a list came back empty.
            if (HouseSourceValidityTypes != null && HouseSourceValidityTypes.Count > 0)
            {
                SelectedHouseSourceValidityType = HouseSourceValidityTypes[0];
            }
            if (FollowUpTypes != null && FollowUpTypes.Count > 0)
            {
                SelectedFollowUpTypes = FollowUpTypes[0];
            }
        }


        /// <summary>
        /// Submit handler bound to BtnCommand; it builds an UpdateFollowUp, posts it through
        /// _service.ReturnValue on a background task, and handles the outcome on the main thread.
        /// </summary>
        public async void ReturnBtn()
        {
            var isVali = CheckContent();
            if (isVali)
            {
                var update = new UpdateFollowUp();

                if (_pickerData != null)
                {
                    // Resolves the chosen validity text to its key; if no entry's value matches,
                    // realtyValidity stays 0 and realtyValidityName stays unset.
                    if (SelectedHouseSourceValidityType != null)
                    {
                        for (int i = 0; i < _pickerData.realtyValidity.Count; i++)
                        {
                            if (_pickerData.realtyValidity[i].value == SelectedHouseSourceValidityType)
                            {
                                update.realtyValidity = _pickerData.realtyValidity[i].key;
                                update.realtyValidityName = SelectedHouseSourceValidityType;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With no selection, falls back to the entry whose value equals the fixed
                        // literal, taking both its key and that literal as the name.
                        for (int i = 0; i < _pickerData.realtyValidity.Count; i++)
                        {
                            if (_pickerData.realtyValidity[i].value == "有效流通房源")
                            {
                                update.realtyValidity = _pickerData.realtyValidity[i].key;
                                update.realtyValidityName = "有效流通房源";
                                break;
                            }
                        }
                    }

                    // Only the key is copied for the follow-up type; UpdateFollowUp has no name
                    // field for it.
                    if (SelectedFollowUpTypes != null)
                    {
                        for (int i = 0; i < _pickerData.followRegisterType.Count; i++)
                        {
                            if (_pickerData.followRegisterType[i].value == SelectedFollowUpTypes)
                            {
                                update.followRegisterType = _pickerData.followRegisterType[i].key;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With no follow-up type selected, falls back to the entry whose value
                        // equals the fixed literal here.
                        for (int i = 0; i < _pickerData.followRegisterType.Count; i++)
                        {
                            if (_pickerData.followRegisterType[i].value == "客户洽谈")
                            {
                                update.followRegisterType = _pickerData.followRegisterType[i].key;
                                break;
                            }
                        }
                    }
                }
                // Loads the house detail so that its trade and business types, when present, take
                // precedence over the values carried in dto.
                var resultDto = await _houseSourceService.GetHouseDetailById(dto.auditSourceID.ToString());
                var houseSourceModel = resultDto;
                // Trims, then removes every space, newline and slash: "  回访, 看房/复查\n" becomes
                // "回访,看房复查"; EditorText is non-null here because CheckContent passed.
                update.message = EditorText.Trim().Replace(" ", "").Replace("\n", "").Replace("/", "");
                update.auditSourceID = dto.auditSourceID;
                update.businessType = dto.businessType;
                // tradeType on the dto is nullable, so it must hold a value here or .Value throws
                // before any submission.
                update.tradeType = dto.tradeType.Value;
                // Overrides use only the first returnData element; realtyType from the detail
                // becomes businessType.
                if (houseSourceModel != null && houseSourceModel.returnData != null && houseSourceModel.returnData.Count > 0)
                {
                    update.tradeType = houseSourceModel.returnData[0].field.tradeType;
                    update.businessType = houseSourceModel.returnData[0].field.realtyType;
                }
                // Created up front so the continuation can read isreturn even when ReturnValue
                // throws and never assigns it.
                var isreturn = new SetFollowUp();
                // The busy indicator is marshalled to the main thread before the background
                // submission starts.
                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowBusyIndicator("保存中");
                });
                // The inner return only leaves this lambda; the ContinueWith continuation runs in
                // every case.
                await Task.Run(async () =>
                {
                    isreturn = await _service.ReturnValue(update);
                    // Success means returnState is 0 and errorMsg is empty; anything else is
                    // treated as a server-side rejection.
                    if (isreturn.returnState == 0 && String.IsNullOrEmpty(isreturn.errorMsg))
                    {
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("message", update.message);
                        dic.Add("auditSourceID", update.auditSourceID.ToString());
                        dic.Add("business", update.businessType.ToString());
                        dic.Add("tradeType", update.tradeType.ToString());
                        if (update.tradeType == 0)
                        {
                            UmengAnalytics.TrackEvent("房源-写跟进成功", dic);
                        }
                        else
                        {
                            UmengAnalytics.TrackEvent("房源-写跟进成功", dic);
                        }
                    }
                    else
                    {
                        // Rejection message shown from the background task via the main thread;
                        // the continuation later sees the same state and only hides the indicator.
                        Device.BeginInvokeOnMainThread(async () => await CoreMethods.DisplayAlert("", isreturn.errorMsg, "确定"));
                        return;
                    }
                }).ContinueWith(second =>
                {
                    // Runs after the background task finishes, succeeded or faulted, and does all
                    // UI work on the main thread.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // A thrown exception in the background task surfaces here; the innermost
                        // exception's message is shown to the user.
                        if (second.IsFaulted)
                        {
                            HideBusyIndicator();
                            await CoreMethods.DisplayAlert("", second.Exception.GetBaseException().Message, "确定");
                            return;
                        }
                        // A rejection was already alerted inside the task, so this branch only
                        // hides the indicator.
                        if (isreturn.returnState != 0 || !String.IsNullOrEmpty(isreturn.errorMsg))
                        {
                            HideBusyIndicator();
                            return;
                        }
                        // Success event payload; it carries the listing id under the key "房源编号"
                        // rather than "auditSourceID".
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("message", update.message);
                        dic.Add("房源编号", update.auditSourceID.ToString());
                        dic.Add("business", update.businessType.ToString());
                        dic.Add("tradeType", update.tradeType.ToString());
                        UmengAnalytics.TrackEvent("房源-写跟进成功", dic);
                        ShowSucessIndicator("跟进记录成功");
                        HideBusyIndicator();
                        // Pops this page with an empty ReturnData, then sends "AddFllowUp" with
                        // the string "Sucess" as sender, so subscribers keyed on that message name
                        // with a string sender are notified.
                        await CoreMethods.PopPageModel(new FenviVex.Models.ClientSource.ReturnData(), false, true);
                        MessagingCenter.Send<string>("Sucess", "AddFllowUp");
                    });
                });
            }
            // Reached both when CheckContent fails and once the awaited continuation has queued
            // its main-thread work, which may run after this call.
            HideBusyIndicator();
            return;
        }

        /// <summary>
        /// 检验内容
        /// </summary>
        /// <returns></returns>
        private bool CheckContent()
        {
            // Whitespace-only text such as "   " shows the toast, resets EditorText to "" and
            // returns false; null or empty text shows the same toast without changing the text.
            if (!String.IsNullOrEmpty(EditorText))
            {
                if (EditorText.Trim().Length == 0)
                {
                    ShowToactIndicator("请输入跟进内容");
                    EditorText = "";
                    return false;
                }
            }
            else
            {
                ShowToactIndicator("请输入跟进内容");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The alert is not awaited, so this returns before the user dismisses it.
        /// </summary>
        public void ShowTip()
        {
            CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写房源跟进", "确定");
        }
    }

    /// <summary>
    /// Request payload that ReturnBtn builds and passes to _service.ReturnValue; ReturnBtn fills
    /// every property except businessType when neither the dto nor the house detail supplies one.
    /// </summary>
    public class UpdateFollowUp
    {
        /// <summary>
        /// 是	房源ID
        /// </summary>
        /// <value>The audit source I.</value>
        public int auditSourceID { get; set; }
        /// <summary>
        /// 是	有效性类型
        /// </summary>
        /// <value>The realty validity.</value>
        public int realtyValidity { get; set; }
        /// <summary>
        /// 有效性类型名称
        /// </summary>
        public string realtyValidityName { get; set; }
        /// <summary>
        /// 是	跟进方式 保留 1：电话跟进 3：实勘跟进
        /// </summary>
        /// <value>The type of the follow.</value>
        public int followRegisterType { get; set; }
        /// <summary>
        /// 是	交易类型 0:出售 1:出租 2:租售
        /// </summary>
        /// <value>The type of the trade.</value>
        public int tradeType { get; set; }
        /// <summary>
        /// 否	业务类型 0：二手房 1：租房
        /// </summary>
        /// <value>The type of the business.</value>
        public Int32? businessType { get; set; }
        /// <summary>
        /// 是	跟进内容  160个文字
        /// </summary>
        /// <value>The message.</value>
        public string message { get; set; }
    }

}
