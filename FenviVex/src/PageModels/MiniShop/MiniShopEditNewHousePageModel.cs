/*
 * Backs a page for editing the title and description of a new-house listing. Init loads the
 * listing by id through the injected service, keeps it in minishop, and MiniShopInfo copies its
 * fields into the bound display strings. EditTitle and EditDescribe push a child page with the
 * shared id_context. ReverseInit takes the MiniShopEdit the child returns and writes the new text
 * into both the display strings and minishop. SaveEdit uses CanExecute as a guard against
 * re-entry, submits the title and then the description, and pops back with 1 when either update
 * reports success.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.MimShopModel;
using FenviVex.Services;
using FenviVex.Services.MiniShop;
using Newtonsoft.Json;
using Plugin.Contacts;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace FenviVex.PageModels.MiniShop
{
    /// <summary>
    /// 新房房源编辑
    /// </summary>
   public class MiniShopEditNewHousePageModel:BasePageModel
    {
        private bool isPop = true;
        /// <summary>
        ///  获 取 与 设 置 值 。
        ///  可 执 行 。
        /// </summary>
        private bool _CanExecute;
        /// <summary>
        /// Re-entry guard for SaveEdit: it is cleared while a save runs and set again at the end,
        /// so a second tap during a save does nothing. PropertyChanged is raised only when the
        /// value actually changes.
        /// </summary>
        public bool CanExecute
        {
            get { return _CanExecute; }
            set
            {
                if (_CanExecute == value)
                    return;

                _CanExecute = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 返回修改
        /// </summary>
        private Command _ReturnCommand;
        /// <summary>
        /// Bound to Return, which pops this page without handing any data back.
        /// </summary>
        public Command ReturnCommand
        {
            get { return _ReturnCommand; }
            set
            {
                if (object.Equals(_ReturnCommand, value))
                {
                    return;
                }

                _ReturnCommand = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 修改标题
        /// </summary>
        private Command _EditTitleCommand;
        /// <summary>
        /// Opens the title editor through EditTitle. The result comes back through ReverseInit with
        /// edit_context.id equal to 1.
        /// </summary>
        public Command EditTitleCommand
        {
            get { return _EditTitleCommand; }
            set
            {
                if (object.Equals(_EditTitleCommand, value))
                {
                    return;
                }

                _EditTitleCommand = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 修改描述
        /// </summary>
        private Command _EditDescribeCommand;
        /// <summary>
        /// Opens the description editor through EditDescribe. The result comes back through
        /// ReverseInit with edit_context.id equal to 2.
        /// </summary>
        public Command EditDescribeCommand
        {
            get { return _EditDescribeCommand; }
            set
            {
                if (object.Equals(_EditDescribeCommand, value))
                {
                    return;
                }

                _EditDescribeCommand = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 修改保存
        /// </summary>
        private Command _SaveEditCommand;
        /// <summary>
        /// Runs SaveEdit, the async save that is guarded by CanExecute.
        /// </summary>
        public Command SaveEditCommand
        {
            get { return _SaveEditCommand; }
            set
            {
                if (object.Equals(_SaveEditCommand, value))
                {
                    return;
                }

                _SaveEditCommand = value;
                RaisePropertyChanged();
            }
        }

        // title description 
        private EditTitle title = new EditTitle();
        /// <summary>
        /// Result of the latest UpdateTitleInfo call. BlackListTitle writes it first and SaveEdit
        /// overwrites it, so the success check in SaveEdit reads the second call.
        /// </summary>
        private UpdateTitle title_update = new UpdateTitle();
        /// <summary>
        /// Request body for the description update. SaveEdit fills its id and text before
        /// BlackListDescribe and the final update send it.
        /// </summary>
        private EditDescribe describe = new EditDescribe();
        /// <summary>
        /// Result of the latest UpdateDescInfo call, written by BlackListDescribe and then again by
        /// SaveEdit.
        /// </summary>
        private UpdateDesc describe_update = new UpdateDesc();


        /// <summary>
        /// 请求实体
        /// </summary>
        private MiniShopNewDetailsInfoID _minishop = null;
        /// <summary>
        /// Working copy of the listing. Init fills minishopdetails, id, houseType and _logo, and
        /// ReverseInit writes edited text back into minishopdetails, which Init has set by then.
        /// </summary>
        public MiniShopNewDetailsInfoID minishop
        {
            get { return _minishop; }
            set
            {
                if (object.Equals(_minishop, value))
                {
                    return;
                }

                _minishop = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 楼盘名
        /// </summary>
        private string _HousesLabelNameText;
        public string HousesLabelNameText
        {
            get { return _HousesLabelNameText; }
            set
            {
                if (string.Equals(_HousesLabelNameText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _HousesLabelNameText = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 装修
        /// </summary>
        private string _DecorateNameText;
        /// <summary>
        /// Filled from the details' timeOpen value in MiniShopInfo.
        /// </summary>
        public string DecorateNameText
        {
            get { return _DecorateNameText; }
            set
            {
                if (string.Equals(_DecorateNameText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _DecorateNameText = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 朝向
        /// </summary>
        private string _TowardNameText;
        /// <summary>
        /// Filled from the details' timeDelivery value in MiniShopInfo.
        /// </summary>
        public string TowardNameText
        {
            get { return _TowardNameText; }
            set
            {
                if (string.Equals(_TowardNameText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _TowardNameText = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 面积
        /// </summary>
        private string _AreaNumberText;
        /// <summary>
        /// The part of roomType before the first "㎡", or empty when there is no such sign. For
        /// example, "120㎡ 3室" gives "120".
        /// </summary>
        public string AreaNumberText
        {
            get { return _AreaNumberText; }
            set
            {
                if (string.Equals(_AreaNumberText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _AreaNumberText = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 价格
        /// </summary>
        private string _PriceNumberText;
        /// <summary>
        /// The details' unitPrice as a string. It is set only when roomType is non-empty.
        /// </summary>
        public string PriceNumberText
        {
            get { return _PriceNumberText; }
            set
            {
                if (string.Equals(_PriceNumberText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _PriceNumberText = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 户型
        /// </summary>
        private string _DoorModelRoomText;
        /// <summary>
        /// Taken from houseType, which Init copies from project.roomType when a project exists.
        /// </summary>
        public string DoorModelRoomText
        {
            get { return _DoorModelRoomText; }
            set
            {
                if (string.Equals(_DoorModelRoomText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _DoorModelRoomText = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 厅
        /// </summary>
        private string _DoorModelHallText;
        public string DoorModelHallText
        {
            get { return _DoorModelHallText; }
            set
            {
                if (string.Equals(_DoorModelHallText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _DoorModelHallText = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 卫
        /// </summary>
        private string _DoorModelWhoText;
        public string DoorModelWhoText
        {
            get { return _DoorModelWhoText; }
            set
            {
                if (string.Equals(_DoorModelWhoText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _DoorModelWhoText = value;
                RaisePropertyChanged();
            }
        }
       
        /// <summary>
        /// 状态
        /// </summary>
        private string _StateNameText;
        /// <summary>
        /// Copied from the details' saleStatus.
        /// </summary>
        public string StateNameText
        {
            get { return _StateNameText; }
            set
            {
                if (string.Equals(_StateNameText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _StateNameText = value;
                RaisePropertyChanged();
            }         
        }
        /// <summary>
        /// 来源
        /// </summary>
        private string _SourceNameText;
        /// <summary>
        /// Status of the first entry in roomTypes. It is left unchanged when the list is null or
        /// empty.
        /// </summary>
        public string SourceNameText
        {
            get { return _SourceNameText; }
            set
            {
                if (string.Equals(_SourceNameText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SourceNameText = value;
                RaisePropertyChanged();
            }
        }
       
        /// <summary>
        /// 委托
        /// </summary>
        private string _EntrustNameText;
        /// <summary>
        /// yearLimit with "年" appended, so 70 gives "70年".
        /// </summary>
        public string EntrustNameText
        {
            get { return _EntrustNameText; }
            set
            {
                if (string.Equals(_EntrustNameText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _EntrustNameText = value;
                RaisePropertyChanged();
            }
        }
        
        /// <summary>
        /// ID
        /// </summary>
        private IdContext _id_context;
        /// <summary>
        /// One shared instance passed to both child pages. EditTitle and EditDescribe overwrite its
        /// id and context before each push.
        /// </summary>
        public IdContext id_context
        {
            get { return _id_context; }
            set
            {
                if (object.Equals(_id_context, value))
                {
                    return;
                }

                _id_context = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 标题
        /// </summary>
        private string _TitleNameText;
        /// <summary>
        /// Shows either the real title or the placeholder prompt. SaveEdit turns the placeholder
        /// back into an empty string before sending.
        /// </summary>
        public string TitleNameText
        {
            get { return _TitleNameText; }
            set
            {
                if (string.Equals(_TitleNameText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _TitleNameText = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 描述
        /// </summary>
        private string _DescribeNameText;
       
        /// <summary>
        /// Shows either the real description or the placeholder prompt. SaveEdit sends an empty
        /// string in place of the placeholder.
        /// </summary>
        public string DescribeNameText
        {
            get { return _DescribeNameText; }
            set
            {
                if (string.Equals(_DescribeNameText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _DescribeNameText = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 修改模型
        /// </summary>
        private MiniShopEdit _edit_context;
        /// <summary>
        /// Data returned by a child page. An id of 1 carries a title and an id of 2 carries a
        /// description.
        /// </summary>
        public MiniShopEdit edit_context
        {
            get { return _edit_context; }
            set
            {
                if (object.Equals(_edit_context, value))
                {
                    return;
                }

                _edit_context = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 买卖
        /// </summary>
        private string _Residential_BuyingSellingText;
        /// <summary>
        /// Shows the _logo text that Init builds from propertyType, for example "Apartment —— 买卖".
        /// </summary>
        public string Residential_BuyingSellingText
        {
            get { return _Residential_BuyingSellingText; }
            set
            {
                if (string.Equals(_Residential_BuyingSellingText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Residential_BuyingSellingText = value;
                RaisePropertyChanged();
            }
        }

        // 交服务调用
        private IMiniShopMeService _miniShopMeService;
        /// <summary>
        /// The service comes from the container. The commands and the minishop, id_context and
        /// edit_context objects are created here so that Init and the handlers can set their
        /// members without null checks.
        /// </summary>
        public MiniShopEditNewHousePageModel(IMiniShopMeService miniShopMeService)
        {
            CanExecute = true;
            _miniShopMeService = miniShopMeService;

            ReturnCommand = new Command(Return);
            EditTitleCommand = new Command(EditTitle);
            EditDescribeCommand = new Command(EditDescribe);
            minishop = new MiniShopNewDetailsInfoID();
            id_context = new IdContext();
            edit_context = new MiniShopEdit();

            SaveEditCommand = new Command(SaveEdit);

        }

        // prepare show ui
        public async override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
                base.Init(initData);
                // initData must be the boxed int listing id. Any other type makes this cast throw.
                int minishopid = (int)initData;
                // The page stays empty until this call returns, because Init is async void and the
                // page is shown without waiting for it.
                MiniShopDetailsInfo minishopdetails = await _miniShopMeService.GetDetails(minishopid);

                // When no details come back, minishop keeps its empty state and no display text is
                // set.
                if (minishopdetails != null)
                {
                    minishop.minishopdetails = minishopdetails;
                    if (minishopdetails.project != null)
                    {
                        // houseType is set only when the details include a project. Otherwise it
                        // keeps its default.
                        minishop.houseType = minishopdetails.project.roomType;
                    }


                    minishop.id = minishopdetails.id;
                    minishop._logo = minishopdetails.propertyType + " —— " + "买卖";
                    minishop.minishopdetails.description = minishopdetails.description;
                    Residential_BuyingSellingText = minishop._logo;
                    // Must run after minishopdetails is assigned, since every display string is
                    // read from it.
                    MiniShopInfo();
                }
            }
        }
        /// <summary>
        /// Called when a child page pops back with data. If returnedData is not a MiniShopEdit,
        /// edit_context becomes null and nothing else changes.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
             edit_context= returnedData as MiniShopEdit;
            if (edit_context != null)
            {
                if (edit_context.id==1)
                {
                    // An empty result shows the placeholder but leaves minishopdetails.title as it
                    // was.
                    if (edit_context.Titlecontext != null && edit_context.Titlecontext != "")
                    {
                        TitleNameText = edit_context.Titlecontext;
                        minishop.minishopdetails.title= edit_context.Titlecontext;
                    }
                    else
                    {
                        TitleNameText = "请输入房源标题";

                    }
                }
                if (edit_context.id == 2)
                {
                    // As with the title, empty text shows the placeholder and leaves the stored
                    // description unchanged.
                    if (edit_context.Describecontext != null && edit_context.Describecontext != "")
                    {
                        DescribeNameText = edit_context.Describecontext;
                        minishop.minishopdetails.description = edit_context.Describecontext;
                    }
                    else
                    {
                        DescribeNameText = "请输入房源描述";

                    }

                }
            }
        }


        /// <summary>
        /// 房源信息
        /// </summary>
        public void MiniShopInfo()
        {
            // Copies minishop.minishopdetails into the bound strings. It does nothing when either
            // object is null.
            if (minishop != null)
            {
                if (minishop.minishopdetails != null)
                {
                    HousesLabelNameText = minishop.minishopdetails.name;
                    DecorateNameText = minishop.minishopdetails.timeOpen;
                    TowardNameText = minishop.minishopdetails.timeDelivery;
                    // Area and price are updated only when roomType has text. Otherwise they keep
                    // their previous values.
                    if (minishop.minishopdetails.roomType != null && minishop.minishopdetails.roomType != "")
                    {
                        try
                        {
                            // When roomType contains no "㎡", IndexOf returns -1 and Substring(0,
                            // -1) throws. The catch turns that into an empty area.
                            AreaNumberText = minishop.minishopdetails.roomType.Substring(0, minishop.minishopdetails.roomType.IndexOf("㎡"));
                        }
                        catch (Exception)
                        {
                            AreaNumberText ="";
                        }
                        try
                        {
                            DoorModelRoomText = minishop.houseType;
                        }
                        catch (Exception)
                        {
                            DoorModelRoomText ="";
                        }
                        
                        PriceNumberText = minishop.minishopdetails.unitPrice.ToString();
                    }
                    StateNameText = minishop.minishopdetails.saleStatus;
                  
                    if (minishop.minishopdetails.roomTypes!=null && minishop.minishopdetails.roomTypes.Count>0)
                    {
                        SourceNameText = minishop.minishopdetails.roomTypes[0].status;
                    }
                    EntrustNameText = minishop.minishopdetails.yearLimit.ToString() + "年";

                    // A title that is empty, or equal to the listing name after trimming, counts
                    // as unset and shows the placeholder. A null name also leads to the
                    // placeholder.
                    if (minishop.minishopdetails.title != null && minishop.minishopdetails.title != "" && minishop.minishopdetails.name!=null && minishop.minishopdetails.title.Trim() != minishop.minishopdetails.name.Trim())
                    {
                        TitleNameText = minishop.minishopdetails.title;
                    }
                    else
                    {
                        TitleNameText = "请输入房源标题";

                    }

                    // An empty or null description shows the placeholder prompt.
                    if (minishop.minishopdetails.description != null && minishop.minishopdetails.description != "")
                    {
                        DescribeNameText = minishop.minishopdetails.description;

                    }
                    else
                    {
                        DescribeNameText = "请输入房源描述";

                    }


                }
            }
        }

        /// <summary>
        /// 返回
        /// </summary>
        public  void Return()
        {
            // Non-modal, animated pop with no returned data, so the previous page receives nothing
            // back.
            CoreMethods.PopPageModel(false, true);

        }
        /// <summary>
        /// Prepares id_context and opens the title editor.
        /// </summary>
        public void EditTitle()
        {
            if (minishop != null)
            {
                id_context.id = minishop.id;

                // A title equal to the name after trimming is sent to the editor as empty, which
                // matches how MiniShopInfo treats it as unset.
                if(minishop.minishopdetails != null && minishop.minishopdetails.title != null && minishop.minishopdetails.name!=null && minishop.minishopdetails.title.Trim() == minishop.minishopdetails.name.Trim())
                {
                    id_context.context = "";
                }
                else
                {
                    if (minishop.minishopdetails != null)
                    {

                        id_context.context = minishop.minishopdetails.title;
                    }
                }
               
                
                // The editor receives the listing id and the current text. Its result comes back
                // through ReverseInit.
                CoreMethods.PushPageModel<HousingTitlePageModel>(id_context, false, true);
            }
        }
        /// <summary>
        /// Prepares id_context and opens the description editor.
        /// </summary>
        public void EditDescribe()
        {
            if (minishop != null)
            {
                id_context.id = minishop.id;
                // When details are null, context keeps whatever the previous push left in the
                // shared id_context.
                if (minishop.minishopdetails != null)
                {
                    id_context.context = minishop.minishopdetails.description;
                }
               
                // The editor's result comes back through ReverseInit, which uses id 2 for
                // descriptions.
                CoreMethods.PushPageModel<HousingDescribePageModel>(id_context, false, true);
            }
           
        }
        /// <summary>
        /// 修改保存
        /// </summary>
        public async void SaveEdit()
        {
            // A save that is already running makes further calls return here without doing
            // anything.
            if (CanExecute == true)
            {
                CanExecute = false;
                title.titleOrDescription = TitleNameText;
                // The title placeholder is turned into an empty title before anything is sent. The
                // description placeholder is handled later, at the final update.
                if (title.titleOrDescription != null && title.titleOrDescription.Trim() == "请输入房源标题")
                {
                    title.titleOrDescription = "";
                }
                title.id = minishop.id;
                describe.titleOrDescription = DescribeNameText;
                describe.id = minishop.id;
                ShowBusyIndicator("保存中");
                // BlackListTitle already submits the title, and a 400 reply shows a toast and
                // blocks the rest. This check runs before the network check on the next line.
                bool Istitle = await BlackListTitle();
                bool intenet = await CheckNetWork(true);
                if (intenet == true)
                {

                    // The description is checked only after the title passes, so a rejected title
                    // never sends the description.
                    if (Istitle == true)
                    {
                        bool Isdescribe = await BlackListDescribe();
                        if (Isdescribe == true)
                        {
                            if (title != null && describe != null)
                            {
                                // Sends the title again, this time for the result that decides
                                // success. Placeholder or null text goes out as an empty title.
                                if (title.titleOrDescription != null && title.titleOrDescription.Trim() != "请输入房源标题")
                                {

                                    title_update = await _miniShopMeService.UpdateTitleInfo(title);
                                }
                                else
                                {
                                    title.titleOrDescription = "";
                                    title_update = await _miniShopMeService.UpdateTitleInfo(title);
                                }
                                // Placeholder or null description text goes out as an empty
                                // description.
                                if (describe.titleOrDescription != null && describe.titleOrDescription.Trim() != "请输入房源描述")
                                {
                                    describe_update = await _miniShopMeService.UpdateDescInfo(describe);
                                }
                                else
                                {
                                    describe.titleOrDescription = "";
                                    describe_update = await _miniShopMeService.UpdateDescInfo(describe);

                                }

                                // Either field updating successfully counts as a successful save.
                                if (title_update.isUpdate == true || describe_update.isUpdate == true)
                                {

                                    MiniShopReturn miniShopReturn = new MiniShopReturn();
                                    miniShopReturn.Index = 1;
                                    // Pops with 1 as the returned data, which the previous page
                                    // receives in its ReverseInit.
                                    await CoreMethods.PopPageModel(1, false, true);

                                }
                            }


                        }
                    }

                }
                // Reached on every path that does not throw, including offline and rejected input,
                // so the save button comes back on and the busy overlay closes.
                CanExecute = true;
                HideBusyIndicator();
            }



        }
        /// <summary>
        /// 标题标黑
        /// </summary>
        /// <returns></returns>
        public async Task<bool> BlackListTitle()
        {
            // Starts as true, so being offline or getting any failure other than a 400 lets the
            // save go on.
            bool isInclude = true;
            bool isNet = await CheckNetWork(true);
            if (isNet == true)
            {
                // Submits the title for real. On success the title is already saved before
                // SaveEdit sends it again.
                title_update = await _miniShopMeService.UpdateTitleInfo(title);
                if (title_update.isUpdate == false)
                {
                    // Only an errorNumber of "400" blocks the save. For example, "500" leaves
                    // isInclude true.
                    if (title_update.errorNumber == "400")
                    {

                        this.ShowToactIndicator(title_update.ErrorMessage);
                        isInclude = false;
                    }
                }
                else
                {
                    isInclude = true;

                }
            }
            return isInclude;
        }
        /// <summary>
        /// 描述标黑
        /// </summary>
        /// <returns></returns>

        public async Task<bool> BlackListDescribe()
        {
            // Same rules as BlackListTitle, applied to the description: offline or any failure
            // other than a 400 returns true.
            bool isInclude = true;
            bool isNet = await CheckNetWork(true);
            if (isNet == true)
            {
                describe_update = await _miniShopMeService.UpdateDescInfo(describe);
                if (describe_update.isUpdate == false)
                {
                    // A 400 reply shows the server's message and stops SaveEdit before its final
                    // updates.
                    if (describe_update.errorNumber == "400")
                    {
                        this.ShowToactIndicator(describe_update.ErrorMessage);
                        isInclude = false;
                    }
                }
                else
                {
                    isInclude = true;

                }
            }
            return isInclude;
        }


    }
    /// <summary>
    /// Payload for UpdateTitleInfo, holding the listing id and the title text to store.
    /// </summary>
    public class EditTitle
    {
        public string titleOrDescription { get; set; }
        public int id { get; set; }
    }
    /// <summary>
    /// Payload for UpdateDescInfo. It has the same shape as EditTitle but carries the description
    /// text.
    /// </summary>
    public class EditDescribe
    {
        public string titleOrDescription { get; set; }
        public int id { get; set; }
    }


}
