/*
 * Loads one existing second-hand property listing for editing, shows its fields and pictures, and
 * saves changed title, description and pictures back through the mini shop service. Init fetches
 * blob settings and the listing details, picks a layout from the property type, downloads the
 * stored pictures into three lists with delete commands, and then calls MiniShopInfo to fill the
 * text fields. The title and description are edited on separate pages that return their text
 * through ReverseInit. SaveEdit checks and sends the title and description, uploads new picture
 * bytes to Azure blob storage, posts added URLs and deleted ids, and pops back. The request
 * fields, miniHouseImg.images, ImgIdList and imageUploadFailed are shared state that SaveEdit and
 * its helper methods read and write in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.Comman;
using FenviVex.Pages;
using FenviVex.Services;
using FenviVex.Services.MiniShop;
using Newtonsoft.Json;
using Plugin.Media.Abstractions;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Xamarin.Forms;
using FenviVex.Models.MimShopModel;

namespace FenviVex.PageModels.MiniShop
{
    //小店-新建要编辑的二手房
    public class MiniShopEditSecondHousePageModel : BasePageModel
    {

        #region Attributes

        /// <summary>
        /// Backing flag for the re-entry guard in SaveEdit. It is cleared while a save runs and set
        /// again at the end, so a second tap during the awaits finds it false and does nothing.
        /// </summary>
        private bool _canExecute;
            
        public bool CanExecute
        {
            get => _canExecute;
            set
            {
                if (_canExecute == value) return;
                _canExecute = value;
                RaisePropertyChanged(nameof(CanExecute));
            }
        }
        //返回
        private Command _returnCommand;

        public Command ReturnCommand
        {
            get => _returnCommand;
            set
            {
                if (Equals(_returnCommand, value)) return;
                _returnCommand = value;
                RaisePropertyChanged(nameof(ReturnCommand));
            }
        }
        //修改标题
        private Command _editTitleCommand;

        public Command EditTitleCommand
        {
            get => _editTitleCommand;
            set
            {
                if (Equals(_editTitleCommand, value)) return;
                _editTitleCommand = value;
                RaisePropertyChanged(nameof(EditTitleCommand));
            }
        }
        //修改描述
        private Command _editDescribeCommand;

        public Command EditDescribeCommand
        {
            get => _editDescribeCommand;
            set
            {
                if (Equals(_editDescribeCommand, value)) return;
                _editDescribeCommand = value;
                RaisePropertyChanged(nameof(EditDescribeCommand));
            }
        }

        //小店-二手房详情
        private MiniShopSecondDetailsInfoID _minishop;

        public MiniShopSecondDetailsInfoID minishop
        {
            get => _minishop;
            set
            {
                if (Equals(_minishop, value)) return;
                _minishop = value;
                RaisePropertyChanged(nameof(minishop));
            }
        }
        //小区名称
        private string _housesLabelNameText;

        public string HousesLabelNameText
        {
            get => _housesLabelNameText;
            set
            {
                if (string.Equals(_housesLabelNameText, value, StringComparison.CurrentCulture)) return;
                _housesLabelNameText = value;
                RaisePropertyChanged(nameof(HousesLabelNameText));
            }
        }
        //装修
        private string _decorateNameText;

        public string DecorateNameText
        {
            get => _decorateNameText;
            set
            {
                if (string.Equals(_decorateNameText, value, StringComparison.CurrentCulture)) return;
                _decorateNameText = value;
                RaisePropertyChanged(nameof(DecorateNameText));
            }
        }
        //朝向
        private string _towardNameText;

        public string TowardNameText
        {
            get => _towardNameText;
            set
            {
                if (string.Equals(_towardNameText, value, StringComparison.CurrentCulture)) return;
                _towardNameText = value;
                RaisePropertyChanged(nameof(TowardNameText));
            }
        }
        //面积
        private string _areaNumberText;

        public string AreaNumberText
        {
            get => _areaNumberText;
            set
            {
                if (string.Equals(_areaNumberText, value, StringComparison.CurrentCulture)) return;
                _areaNumberText = value;
                RaisePropertyChanged(nameof(AreaNumberText));
            }
        }
        //价格
        private string _priceNumberText;

        public string PriceNumberText
        {
            get => _priceNumberText;
            set
            {
                if (string.Equals(_priceNumberText, value, StringComparison.CurrentCulture)) return;
                _priceNumberText = value;
                RaisePropertyChanged(nameof(PriceNumberText));
            }
        }
        //门型 室
        private string _doorModelRoomText;

        public string DoorModelRoomText
        {
            get => _doorModelRoomText;
            set
            {
                if (string.Equals(_doorModelRoomText, value, StringComparison.CurrentCulture)) return;
                _doorModelRoomText = value;
                RaisePropertyChanged(nameof(DoorModelRoomText));
            }
        }
        //门型  厅
        private string _doorModelHallText;

        public string DoorModelHallText
        {
            get => _doorModelHallText;
            set
            {
                if (string.Equals(_doorModelHallText, value, StringComparison.CurrentCulture)) return;
                _doorModelHallText = value;
                RaisePropertyChanged(nameof(DoorModelHallText));
            }
        }
        //门型 厨
        private string _doorModelWhoText;

        public string DoorModelWhoText
        {
            get => _doorModelWhoText;
            set
            {
                if (string.Equals(_doorModelWhoText, value, StringComparison.CurrentCulture)) return;
                _doorModelWhoText = value;
                RaisePropertyChanged(nameof(DoorModelWhoText));
            }
        }
        //现状 空置 / 租户
        private string _stateNameText;

        public string StateNameText
        {
            get => _stateNameText;
            set
            {
                if (string.Equals(_stateNameText, value, StringComparison.CurrentCulture)) return;
                _stateNameText = value;
                RaisePropertyChanged(nameof(StateNameText));
            }
        }
        //来源 自卖 / 协盘
        private string _sourceNameText;

        public string SourceNameText
        {
            get => _sourceNameText;
            set
            {
                if (string.Equals(_sourceNameText, value, StringComparison.CurrentCulture)) return;
                _sourceNameText = value;
                RaisePropertyChanged(nameof(SourceNameText));
            }
        }
        //委托 普通 / 独家
        private string _entrustNameText;

        public string EntrustNameText
        {
            get => _entrustNameText;
            set
            {
                if (string.Equals(_entrustNameText, value, StringComparison.CurrentCulture)) return;
                _entrustNameText = value;
                RaisePropertyChanged(nameof(EntrustNameText));
            }
        }
        //室内图片
        private ObservableCollection<ImageData> _inDoorImgList;

        /// <summary>
        /// Holds indoor pictures that are already on the server, built in Init with DeleteInDoor
        /// attached. New pictures waiting to be uploaded are kept separately as raw bytes in
        /// InDoorImgListIOS.
        /// </summary>
        public ObservableCollection<ImageData> InDoorImgList
        {
            get => _inDoorImgList;
            set
            {
                if (Equals(_inDoorImgList, value)) return;
                _inDoorImgList = value;
                // IndoorMax is derived from this list's count, so assigning a new list also
                // announces a new IndoorMax.
                RaisePropertyChanged(nameof(IndoorMax));
                RaisePropertyChanged(nameof(InDoorImgList));
            }
        }
        //房型图片
        private ObservableCollection<ImageData> _houseTypeImgList;

        public ObservableCollection<ImageData> HouseTypeImgList
        {
            get => _houseTypeImgList;
            set
            {
                if (Equals(_houseTypeImgList, value)) return;
                _houseTypeImgList = value;
                RaisePropertyChanged(nameof(HouseTypeMax));
                RaisePropertyChanged(nameof(HouseTypeImgList));
            }
        }
        /// <summary>
        /// Remaining slots per category are the cap minus the pictures already listed: 6
        /// house-type, 15 indoor and 10 outdoor. For example, 4 loaded indoor pictures leave
        /// IndoorMax at 11, and more loaded pictures than the cap give a negative number.
        /// </summary>
        public int HouseTypeMax => 6 - HouseTypeImgList.Count;
        public int IndoorMax => 15 - InDoorImgList.Count;
        public int OutDoorMax => 10 - OutDoorImgList.Count;
        //外景图片
        private ObservableCollection<ImageData> _outDoorImgList;

        public ObservableCollection<ImageData> OutDoorImgList
        {
            get => _outDoorImgList;
            set
            {
                if (Equals(_outDoorImgList, value)) return;
                _outDoorImgList = value;
                RaisePropertyChanged(nameof(OutDoorMax));
                RaisePropertyChanged(nameof(OutDoorImgList));
            }
        }
        //房型集合
        private ObservableCollection<byte[]> _houseTypeImgListIOS;

        /// <summary>
        /// These three byte-array lists hold new pictures waiting to be uploaded. SaveEdit passes
        /// each non-empty one to PostAddIndoorImageFunc with its category name; no method in this
        /// class adds to them.
        /// </summary>
        public ObservableCollection<byte[]> HouseTypeImgListIOS
        {
            get => _houseTypeImgListIOS;
            set
            {
                if (Equals(_houseTypeImgListIOS, value)) return;
                _houseTypeImgListIOS = value;
                RaisePropertyChanged(nameof(HouseTypeImgListIOS));
            }
        }
        //室内图片
        private ObservableCollection<byte[]> _inDoorImgListIOS;

        public ObservableCollection<byte[]> InDoorImgListIOS
        {
            get => _inDoorImgListIOS;
            set
            {
                if (Equals(_inDoorImgListIOS, value)) return;
                _inDoorImgListIOS = value;
                RaisePropertyChanged(nameof(InDoorImgListIOS));
            }
        }
        //外景图片
        private ObservableCollection<byte[]> _outDoorImgListIOS;

        public ObservableCollection<byte[]> OutDoorImgListIOS
        {
            get => _outDoorImgListIOS;
            set
            {
                if (Equals(_outDoorImgListIOS, value)) return;
                _outDoorImgListIOS = value;
                RaisePropertyChanged(nameof(OutDoorImgListIOS));
            }
        }
        private MediaFile postImgMedFile;
        //小店-二手房 --提交图片
        private MiniHouseImg _miniHouseImg;

        public MiniHouseImg miniHouseImg
        {
            get => _miniHouseImg;
            set
            {
                if (Equals(_miniHouseImg, value)) return;
                _miniHouseImg = value;
                RaisePropertyChanged(nameof(miniHouseImg));
            }
        }
        //删除图片id
        private List<int> _imgIdList;

        /// <summary>
        /// Ids of server-side pictures removed with the delete buttons. SaveEdit posts the whole
        /// list to PostDeleteImg.
        /// </summary>
        public List<int> ImgIdList
        {
            get => _imgIdList;
            set
            {
                if (Equals(_imgIdList, value)) return;
                _imgIdList = value;
                RaisePropertyChanged(nameof(ImgIdList));
            }
        }
        //编辑标题、描述 id和上次发送的内容
        private IdContext _id_context;

        /// <summary>
        /// One object serves both edit pages. EditTitle and EditDescribe each overwrite its id and
        /// context before pushing their page, so it carries whichever field was opened last.
        /// </summary>
        public IdContext id_context
        {
            get => _id_context;
            set
            {
                if (Equals(_id_context, value)) return;
                _id_context = value;
                RaisePropertyChanged(nameof(id_context));
            }
        }
        //标题 name
        private string _titleNameText;

        public string TitleNameText
        {
            get => _titleNameText;
            set
            {
                if (string.Equals(_titleNameText, value, StringComparison.CurrentCulture)) return;
                _titleNameText = value;
                RaisePropertyChanged(nameof(TitleNameText));
            }
        }
        //描述
        private string _describeNameText;

        public string DescribeNameText
        {
            get => _describeNameText;
            set
            {
                if (string.Equals(_describeNameText, value, StringComparison.CurrentCulture)) return;
                _describeNameText = value;
                RaisePropertyChanged(nameof(DescribeNameText));
            }
        }
        //编辑标题、描述 获取信息
        private MiniShopEdit _edit_context;

        /// <summary>
        /// Filled by ReverseInit from the data an edit page returns. Its id selects which text came
        /// back: 1 for the title, 2 for the description.
        /// </summary>
        public MiniShopEdit edit_context
        {
            get => _edit_context;
            set
            {
                if (Equals(_edit_context, value)) return;
                _edit_context = value;
                RaisePropertyChanged(nameof(edit_context));
            }
        }
        //住宅 买卖 - 标题
        private string _residential_BuyingSellingText;

        /// <summary>
        /// Page heading built in Init as the property type followed by " —— 买卖".
        /// </summary>
        public string Residential_BuyingSellingText
        {
            get => _residential_BuyingSellingText;
            set
            {
                if (string.Equals(_residential_BuyingSellingText, value, StringComparison.CurrentCulture)) return;
                _residential_BuyingSellingText = value;
                RaisePropertyChanged(nameof(Residential_BuyingSellingText));
            }
        }
        //使用门型
        private bool _isDoorModel;

        /// <summary>
        /// These section visibility flags start true in the constructor and are set per property
        /// type in Init.
        /// </summary>
        public bool isDoorModel
        {
            get => _isDoorModel;
            set
            {
                if (_isDoorModel == value) return;
                _isDoorModel = value;
                RaisePropertyChanged(nameof(isDoorModel));
            }
        }
        //使用户型
        private bool _isTypeLayout;

        public bool isTypeLayout
        {
            get => _isTypeLayout;
            set
            {
                if (_isTypeLayout == value) return;
                _isTypeLayout = value;
                RaisePropertyChanged(nameof(isTypeLayout));
            }
        }
        //使用现状
        private bool _isStatusQuoLayout;

        public bool isStatusQuoLayout
        {
            get => _isStatusQuoLayout;
            set
            {
                if (_isStatusQuoLayout == value) return;
                _isStatusQuoLayout = value;
                RaisePropertyChanged(nameof(isStatusQuoLayout));
            }
        }
        //户型 - 厅
        private string _typeLabelNameText;

        public string TypeLabelNameText
        {
            get => _typeLabelNameText;
            set
            {
                if (string.Equals(_typeLabelNameText, value, StringComparison.CurrentCulture)) return;
                _typeLabelNameText = value;
                RaisePropertyChanged(nameof(TypeLabelNameText));
            }
        }
        //现状 - 空置
        private string _statusQuoNameText;

        public string StatusQuoNameText
        {
            get => _statusQuoNameText;
            set
            {
                if (string.Equals(_statusQuoNameText, value, StringComparison.CurrentCulture)) return;
                _statusQuoNameText = value;
                RaisePropertyChanged(nameof(StatusQuoNameText));
            }
        }
        //装修
        private string _decorateText;

        public string DecorateText
        {
            get => _decorateText;
            set
            {
                if (string.Equals(_decorateText, value, StringComparison.CurrentCulture)) return;
                _decorateText = value;
                RaisePropertyChanged(nameof(DecorateText));
            }
        }
        //朝向
        private string _towardText;

        public string TowardText
        {
            get => _towardText;
            set
            {
                if (string.Equals(_towardText, value, StringComparison.CurrentCulture)) return;
                _towardText = value;
                RaisePropertyChanged(nameof(TowardText));
            }
        }
        //是否显示装修朝向
        private bool _isDecoratesLayout;

        public bool isDecoratesLayout
        {
            get => _isDecoratesLayout;
            set
            {
                if (_isDecoratesLayout == value) return;
                _isDecoratesLayout = value;
                RaisePropertyChanged(nameof(isDecoratesLayout));
            }
        }
        //是否展示编辑的图片
        private bool _isEditImageGrid;

        public bool isEditImageGrid
        {
            get => _isEditImageGrid;
            set
            {
                if (_isEditImageGrid == value) return;
                _isEditImageGrid = value;
                RaisePropertyChanged(nameof(isEditImageGrid));
            }
        }
        private IMeService _meService;
        private IPlatformService _platformService;
        private AddImg addimg;
        private DeleteImg deleteimg;
        //获取小店二手房详情信息
        private MiniShopDetailsInfo _minishop_detail;

        public MiniShopDetailsInfo minishop_detail
        {
            get => _minishop_detail;
            set
            {
                if (Equals(_minishop_detail, value)) return;
                _minishop_detail = value;
                RaisePropertyChanged(nameof(minishop_detail));
            }
        }
        //保存
        private Command _saveEditCommmand;

        public Command SaveEditCommand
        {
            get => _saveEditCommmand;
            set
            {
                if (Equals(_saveEditCommmand, value)) return;
                _saveEditCommmand = value;
                RaisePropertyChanged(nameof(SaveEditCommand));
            }
        }
        private IMiniShopMeService _miniShopMeService;
        /// <summary>
        /// SIS blob settings loaded first in Init. DownLoadImageAsync compares every image URL with
        /// its AzureBlobAccount, so the settings must be present before any download starts.
        /// </summary>
        private SISBlobSettingsOutput _postInfoResult;

        private bool isPop = true;
        /// <summary>
        /// Set true by PostAddIndoorImageFunc when an upload throws. SaveEdit resets it before
        /// uploading and withholds the success toast when it is set.
        /// </summary>
        private bool imageUploadFailed;
            //标题提交字段
            EditTitle title = new EditTitle();
            /// <summary>
            /// The request objects and the response fields are shared by SaveEdit, BlackListTitle
            /// and BlackListDescribe. SaveEdit fills title and describe before the checks read
            /// them, and the checks store their responses in title_update and describe_update.
            /// </summary>
            UpdateTitle title_update = new UpdateTitle();
            //描述提交字段
            EditDescribe describe = new EditDescribe();
            UpdateDesc describe_update = new UpdateDesc();
        #endregion


        #region Costructors
        /// <summary>
        /// The three services arrive through the constructor. Every collection and command used
        /// later is created here, so Init, the delete handlers and SaveEdit can add to them without
        /// creating them first.
        /// </summary>
        public MiniShopEditSecondHousePageModel(IMiniShopMeService miniShopMeService, IMeService meService, IPlatformService platformService)
        {
            CanExecute = true;
            // The new-picture byte lists start empty, so SaveEdit skips each upload step until
            // bytes have been put into the matching list.
            HouseTypeImgListIOS = new ObservableCollection<byte[]>();
            InDoorImgListIOS = new ObservableCollection<byte[]>();
            OutDoorImgListIOS = new ObservableCollection<byte[]>();
            _platformService = platformService;
            _meService = meService;
            _miniShopMeService = miniShopMeService;
            //返回
            ReturnCommand = new Command(Return);
            //修改标题
            EditTitleCommand = new Command(EditTitle);
            //修改describe
            EditDescribeCommand = new Command(EditDescribe);
            //小店-二手房详情
            minishop = new MiniShopSecondDetailsInfoID();
            //编辑描述、标题 返回id
            id_context = new IdContext();
            //编辑标题、描述 获取信息
            edit_context = new MiniShopEdit();
            SaveEditCommand = new Command(SaveEdit);

            // Every section starts visible until Init chooses a layout from the property type.
            isDoorModel = true;
            isTypeLayout = true;
            isStatusQuoLayout = true;
            isEditImageGrid = true;

            InDoorImgList = new ObservableCollection<ImageData>();
            HouseTypeImgList = new ObservableCollection<ImageData>();
            OutDoorImgList = new ObservableCollection<ImageData>();
            ImgIdList = new List<int>();
            miniHouseImg = new MiniHouseImg();
            // This list must exist before PostAddIndoorImageFunc appends uploaded URLs to it.
            miniHouseImg.images = new List<FenviVex.Services.MiniShop.Images>();
            isDecoratesLayout = true;
            //获取小店详情信息
            minishop_detail = new MiniShopDetailsInfo();
        }
        #endregion

        /// <summary>
        /// Expects initData to be a boxed int listing id; the cast throws for anything else.
        /// Because Init is async void, it returns to its caller at the first await and fills the
        /// bound properties as each await completes.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            // Fetched before the details so that the image downloads below can test URLs against
            // the blob account.
            _postInfoResult = await _meService.GetSisConnStrFunc();
            //获取小店二手房详情信息
            int id = (int)initData;
            // MiniShopDetailsInfo is a reference type, so the object stored in
            // minishop.minishopdetails is this same instance, and later title or description
            // changes made through minishop also appear in minishop_detail.
            minishop_detail = await _miniShopMeService.GetDetails(id);
            if (minishop_detail != null)
            {
                minishop.minishopdetails = minishop_detail;
                minishop.id = minishop_detail.id;
                // For example, a propertyType of "商铺" gives the heading "商铺 —— 买卖".
                minishop._logo = minishop_detail.propertyType + " —— 买卖";
                minishop.propertyType = minishop_detail.propertyType;
                if (minishop.minishopdetails != null)
                {
                    minishop.minishopdetails.description = minishop_detail.description;
                }
            }

            if (minishop != null && minishop.minishopdetails != null)
            {
                //title
                Residential_BuyingSellingText = minishop._logo;
                // There are three layouts. "商铺" shows the status section and relabels the
                // decoration and orientation rows as industry and property rights. "写字楼" shows the
                // type and status sections with only the property-rights row. Any other value,
                // including null, uses the residential layout with door model, decoration and
                // orientation.
                if (minishop.propertyType != null && minishop.propertyType == "商铺")
                {
                    isDoorModel = false;
                    isTypeLayout = false;
                    isStatusQuoLayout = true;
                    isDecoratesLayout = true;
                    DecorateText = "行业";
                    TowardText = "产权";
                    // An empty or missing value shows "--" instead of a blank label.
                    DecorateNameText = string.IsNullOrEmpty(minishop.minishopdetails.Industry) ? "--" : minishop.minishopdetails.Industry;
                    TowardNameText = string.IsNullOrEmpty(minishop.minishopdetails.Property) ? "--" : minishop.minishopdetails.Property;
                }
                else if (minishop.propertyType != null && minishop.propertyType == "写字楼")
                {
                    // The office layout hides the decoration row, so only TowardText and
                    // TowardNameText are set. DecorateText keeps whatever it held before.
                    isDoorModel = false;
                    isTypeLayout = true;
                    isStatusQuoLayout = true;
                    isDecoratesLayout = false;
                    TowardText = "产权";
                    TowardNameText = string.IsNullOrEmpty(minishop.minishopdetails.Property) ? "--" : minishop.minishopdetails.Property;
                }
                else
                {
                    isDoorModel = true;
                    isTypeLayout = false;
                    isStatusQuoLayout = false;
                    isDecoratesLayout = true;
                    DecorateText = "装修";
                    TowardText = "朝向";
                    DecorateNameText = string.IsNullOrEmpty(minishop.minishopdetails.decorationType) ? "--" : minishop.minishopdetails.decorationType;
                    TowardNameText = string.IsNullOrEmpty(minishop.minishopdetails.toward) ? "--" : minishop.minishopdetails.toward;
                }
                //初始化室内图片
                if (minishop.minishopdetails != null && minishop.minishopdetails.images != null && minishop.minishopdetails.images.Count > 0)
                {
                    isEditImageGrid = true;

                    // Each image is matched against the three category strings and downloaded one
                    // after another, so pictures appear in server order within each list and the
                    // wait grows with the count. Images with an empty URL or any other type are
                    // skipped.
                    for (int k = 0; k < minishop.minishopdetails.images.Count; k++)
                    {
                        if (minishop.minishopdetails.images[k].type == "室内图片" && !string.IsNullOrEmpty(minishop.minishopdetails.images[k].imageUrl))
                        {
                            ImageData inDoorImgItem = new ImageData();
                            // The download finishes before the item is added. When a blob lookup
                            // returns no bytes, the item is still added, with a null Source.
                            inDoorImgItem.Source = await DownLoadImageAsync(minishop.minishopdetails.images[k].imageUrl);
                            inDoorImgItem.ImageId = minishop.minishopdetails.images[k].id;
                            // Each item carries the handler for its own list. The ImageId set here
                            // is what that handler later adds to ImgIdList.
                            inDoorImgItem.DeleteCommand = new Command(DeleteInDoor);
                            inDoorImgItem.DeleteImgVisible = true;
                            InDoorImgList.Add(inDoorImgItem);
                        }
                        if (minishop.minishopdetails.images[k].type == "房型图片" && !string.IsNullOrEmpty(minishop.minishopdetails.images[k].imageUrl))
                        {
                            ImageData houseTypeImgList = new ImageData();
                            houseTypeImgList.Source = await DownLoadImageAsync(minishop.minishopdetails.images[k].imageUrl);
                            houseTypeImgList.ImageId = minishop.minishopdetails.images[k].id;
                            houseTypeImgList.DeleteCommand = new Command(DeleteRoom);
                            houseTypeImgList.DeleteImgVisible = true;
                            HouseTypeImgList.Add(houseTypeImgList);
                        }
                        if (minishop.minishopdetails.images[k].type == "外景图片" && !string.IsNullOrEmpty(minishop.minishopdetails.images[k].imageUrl))
                        {
                            ImageData outDoorImgList = new ImageData();
                            outDoorImgList.Source = await DownLoadImageAsync(minishop.minishopdetails.images[k].imageUrl);
                            outDoorImgList.ImageId = minishop.minishopdetails.images[k].id;
                            outDoorImgList.DeleteCommand = new Command(DeleteOutDoor);
                            outDoorImgList.DeleteImgVisible = true;
                            OutDoorImgList.Add(outDoorImgList);
                        }
                    }
                }
            }
            //info
            MiniShopInfo();
        }
        //室内图片删除
        private void DeleteInDoor(object obj)
        {
            // The command parameter must be the ImageData being removed. With anything else the
            // cast gives null and reading ImageId below throws.
            var deleteImgMedFile = obj as ImageData;
            InDoorImgList.Remove(deleteImgMedFile);
            // The deletion is only queued here. The server copy is removed when SaveEdit posts
            // ImgIdList, so leaving without saving keeps the picture on the server.
            ImgIdList.Add(deleteImgMedFile.ImageId);
        }
        //房型图片删除
        private void DeleteRoom(object obj)
        {
            var deleteImgMedFile = obj as ImageData;
            HouseTypeImgList.Remove(deleteImgMedFile);
            ImgIdList.Add(deleteImgMedFile.ImageId);
        }
        //外景图片删除
        private void DeleteOutDoor(object obj)
        {
            var deleteImgMedFile = obj as ImageData;
            OutDoorImgList.Remove(deleteImgMedFile);
            ImgIdList.Add(deleteImgMedFile.ImageId);
        }
        //反向传值
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            // Runs when a pushed edit page pops back with data. Anything that is not a
            // MiniShopEdit becomes null and is ignored.
            edit_context = returnedData as MiniShopEdit;

            if (edit_context != null)
            {
                //标题
                if (edit_context.id == 1)
                {
                    // Only non-empty text is written into the details. Empty text shows the
                    // placeholder instead, which SaveEdit later sends as an empty string, while
                    // minishopdetails.title keeps its previous value.
                    if (edit_context.Titlecontext != null && edit_context.Titlecontext != "")
                    {
                        TitleNameText = edit_context.Titlecontext;
                        minishop.minishopdetails.title = edit_context.Titlecontext;
                    }
                    else
                    {
                        TitleNameText = "请输入房源标题";
                    }
                }
                else if (edit_context.id == 2)
                {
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
        /// Copies the loaded details into the display strings. Init calls it last, after every
        /// image download has finished.
        /// </summary>
        public void MiniShopInfo()
        {
            
            if (minishop != null && minishop.minishopdetails != null)
            {
                //楼盘
                HousesLabelNameText = minishop.minishopdetails.name;
                //面积
                AreaNumberText = minishop.minishopdetails.totalArea.ToString();
                //价格
                PriceNumberText = minishop.minishopdetails.totalPrice.ToString();
                //使用朝向
                TypeLabelNameText = minishop.minishopdetails.toward;
                //使用现状
                StatusQuoNameText = minishop.minishopdetails.decorationType;
                //门型
                if (minishop.minishopdetails.roomType != null && minishop.minishopdetails.roomType != "")
                {
                    string roomstr = "";
                    try
                    {
                        // roomType is split into room, hall and remainder parts. For "3室2厅1卫",
                        // IndexOf("室") is 1, so the room part is "3室" and hallstr becomes "2厅1卫".
                        roomstr = DoorModelRoomText = minishop.minishopdetails.roomType.Substring(0, minishop.minishopdetails.roomType.IndexOf("室") + 1);
                        string hallstr = minishop.minishopdetails.roomType.Replace(roomstr, "");
                        // When there is no "厅", IndexOf gives -1 and Substring(0, 0) yields an
                        // empty hall. So "2室1卫" splits into "2室", "" and "1卫".
                        DoorModelHallText = hallstr.Substring(0, hallstr.IndexOf("厅") + 1);
                    }
                    catch
                    {
                        // When there is no "室", the room part is empty and Replace with an empty
                        // search string throws ArgumentException, landing here. By then roomstr
                        // and DoorModelRoomText are already "".
                        DoorModelHallText = "";
                    }
                    try
                    {
                        // Removes the room and hall parts from the full string to leave the rest,
                        // such as "1卫" from "3室2厅1卫". When both parts are empty the search string
                        // is empty, Replace throws, and the catch blanks the field.
                        DoorModelWhoText = minishop.minishopdetails.roomType.Replace(roomstr + DoorModelHallText, "");
                    }
                    catch
                    {
                        DoorModelWhoText = "";
                    }
                }
                //现状 空置 / 租户
                StateNameText = minishop.minishopdetails.saleStatus;
                //来源 自卖 / 协盘
                SourceNameText = minishop.minishopdetails.houseFrom;
                //委托 普通 / 独家
                EntrustNameText = minishop.minishopdetails.houseDelegate;
                //标题
                if (minishop.minishopdetails.title != null && minishop.minishopdetails.title != "" && minishop.minishopdetails.name != null && minishop.minishopdetails.title.Trim() != minishop.minishopdetails.name.Trim())
                {
                    // A title that equals the listing name after trimming counts as no title, so
                    // the placeholder is shown instead. EditTitle applies the same test.
                    TitleNameText = minishop.minishopdetails.title;
                }
                else
                {
                    // The placeholder is stored as the real value of TitleNameText. SaveEdit
                    // relies on this exact text to tell it apart from user input.
                    TitleNameText = "请输入房源标题";
                }
                //描述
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
        //返回
        public void Return()
        {
            // Uses the FreshMvvm pop that passes data back: 2 is the returned data, the pop is not
            // modal and is animated. SaveEdit uses the same call after a successful update.
            CoreMethods.PopPageModel(2, false, true);
        }

        #region 单击事件
        //修改标题
        public void EditTitle()
        {
            if (minishop != null)
            {
                id_context.id = minishop.id;
                // Sends an empty context when the title only repeats the name, matching how
                // MiniShopInfo shows the placeholder in that case. A null title reaches the next
                // branch and sets context to null.
                if (minishop.minishopdetails != null && minishop.minishopdetails.name != null && minishop.minishopdetails.title != null && minishop.minishopdetails.title.Trim() == minishop.minishopdetails.name.Trim())
                {
                    id_context.context = "";
                }
                else if (minishop.minishopdetails != null)
                {
                    id_context.context = minishop.minishopdetails.title;
                }
                // ReverseInit treats a returned MiniShopEdit with id 1 as the new title.
                CoreMethods.PushPageModel<HousingTitlePageModel>(id_context, false, true);
            }
        }
        //修改描述
        public void EditDescribe()
        {
            if (minishop != null)
            {
                id_context.id = minishop.id;
                if (minishop.minishopdetails != null)
                {
                    // The description is passed as stored, without the name comparison used for
                    // titles. ReverseInit treats a returned id of 2 as the description.
                    id_context.context = minishop.minishopdetails.description;
                }
                CoreMethods.PushPageModel<HousingDescribePageModel>(id_context, false, true);
            }
        }
        //保存
        public async void SaveEdit()
        {
            // Each normal path through the guarded block ends by setting CanExecute back to true,
            // including the path where the title check fails and the path where there is no
            // network.
            if (CanExecute)
            {
                CanExecute = false;

                // A displayed placeholder is sent as an empty string, so "请输入房源标题" becomes "". Any
                // other text, including null, is sent unchanged.
                title.titleOrDescription = TitleNameText != null && TitleNameText.Trim() == "请输入房源标题" ? "" : TitleNameText;
                title.id = minishop.id;

                describe.titleOrDescription = DescribeNameText != null && DescribeNameText.Trim() == "请输入房源描述" ? "" : DescribeNameText;
                describe.id = minishop.id;
                //黑名单过滤
                bool Istitle = await BlackListTitle();
                //网络判断
                bool isNetWork = await CheckNetWork(true);
                // When offline, nothing more is sent and no busy indicator is shown; only
                // CanExecute is restored. BlackListTitle has already made its own network check by
                // this point.
                if (isNetWork)
                {

                    // The indicator stays up through every remaining await and is hidden after the
                    // checks, whether they pass or fail.
                    ShowBusyIndicator("保存中");
                    //标题
                    if (Istitle)
                    {
                        //描述
                        bool Issecribe = await BlackListDescribe();
                        if (Issecribe)
                        {

                            // Both checks have passed here, which means each has already sent its
                            // update once. The title and description are sent again, and the new
                            // responses replace the earlier ones.
                            if (title != null && describe != null)
                            {
                                //提交标题
                                if (title.titleOrDescription != null && title.titleOrDescription.Trim() != "请输入房源标题")
                                {
                                    title_update = await _miniShopMeService.UpdateTitleInfo(title);
                                }
                                else
                                {
                                    // Reached only when titleOrDescription is null, because the
                                    // placeholder was already turned into an empty string. The
                                    // null is replaced by an empty string before sending.
                                    title.titleOrDescription = "";
                                    title_update = await _miniShopMeService.UpdateTitleInfo(title);
                                }
                                //提交描述
                                if (describe.titleOrDescription != null && describe.titleOrDescription.Trim() != "请输入房源描述")
                                {
                                    describe_update = await _miniShopMeService.UpdateDescInfo(describe);
                                }
                                else
                                {
                                    describe.titleOrDescription = "";
                                    describe_update = await _miniShopMeService.UpdateDescInfo(describe);
                                }
                            }

                            // 提交图片
                            //1、提交新图片
                            imageUploadFailed = false;
                            //房型
                            if (HouseTypeImgListIOS != null && HouseTypeImgListIOS.Count > 0)
                            {
                                // Categories are uploaded one after another. Each call appends its
                                // successful URLs to miniHouseImg.images with the given type
                                // string, and a failure in one category does not stop the next.
                                await PostAddIndoorImageFunc(null, HouseTypeImgListIOS, "房型图片");
                            }
                            //室内图片
                            if (InDoorImgListIOS != null && InDoorImgListIOS.Count > 0)
                            {
                                await PostAddIndoorImageFunc(null, InDoorImgListIOS, "室内图片");
                            }
                            //外景图片
                            if (OutDoorImgListIOS != null && OutDoorImgListIOS.Count > 0)
                            {
                                await PostAddIndoorImageFunc(null, OutDoorImgListIOS, "外景图片");
                            }
                            // The listing id is attached after the uploads, so one request carries
                            // every new picture for this listing.
                            miniHouseImg.miniShopHouseId = minishop.id;
                            //提交房源图片
                            if (miniHouseImg != null)
                            {
                                // Posted on every save that reaches here, including when no new
                                // pictures were added and images is empty.
                                this.addimg = await _miniShopMeService.PostAddImg(miniHouseImg);
                            }
                            //删除房源图片
                            if (ImgIdList != null)
                            {
                                // Also posted when ImgIdList is empty.
                                this.deleteimg = await _miniShopMeService.PostDeleteImg(ImgIdList);
                            }
                            //提交后提示
                            if (miniHouseImg != null || ImgIdList != null)
                            {
                                if (miniHouseImg != null)
                                {
                                    // The success toast shows if no new photo failed to upload and
                                    // either the add or the delete reported success.
                                    if (!imageUploadFailed && (addimg.isAddImg || deleteimg.isdelete))
                                    {
                                        // addimg and deleteimg hold the responses of the two posts
                                        // made just above in this same run.
                                        ShowSucessIndicator("编辑成功");
                                    }
                                }
                            }
                            //反向传值
                            if (title_update.isUpdate || describe_update.isUpdate)
                            {
                                MiniShopReturn minishopreturn = new MiniShopReturn();
                                minishopreturn.Index = 2;
                                // Leaving the page depends only on the title and description
                                // responses, not on the picture posts. If either update succeeded
                                // the page pops with 2 as returned data; otherwise it stays open.
                                await CoreMethods.PopPageModel(2, false, true);
                            }
                        }
                    }
                    // Hides the indicator after every online save, including one where the title
                    // or description check failed.
                    HideBusyIndicator();
                }
                CanExecute = true;
            }
        }
        #endregion 
        /// <summary>
        /// Checks the title by submitting it, so the UpdateTitleInfo call already saves it and its
        /// response lands in title_update. Only an errorNumber of "400" rejects the title and shows
        /// the server's ErrorMessage; any other failure, or no network, still returns true.
        /// </summary>
        public async Task<bool> BlackListTitle()
        {
            bool isInclude = true;
            bool hasNetWork = await CheckNetWork(true);
            if (hasNetWork)
            {
                // Reads the shared title field, so SaveEdit must fill it before calling this
                // method.
                title_update = await _miniShopMeService.UpdateTitleInfo(title);
                if (!title_update.isUpdate)
                {
                    if (title_update.errorNumber == "400")
                    {
                        ShowToactIndicator(title_update.ErrorMessage);
                        isInclude = false;
                    }
                }
                else
                {
                    isInclude = true;
                }
            }
            // 返回成功与否
            return isInclude;
        }
        /// <summary>
        /// Applies the same rule as BlackListTitle to the description. It sends describe through
        /// UpdateDescInfo; a "400" error shows its message and returns false, and anything else,
        /// including no network, returns true.
        /// </summary>
        public async Task<bool> BlackListDescribe()
        {
            bool isInclude = true;
            bool hasNetWork = await CheckNetWork(true);
            if (hasNetWork)
            {
                describe_update = await _miniShopMeService.UpdateDescInfo(describe);
                if (!describe_update.isUpdate)
                {
                    if (describe_update.errorNumber == "400")
                    {
                        ShowToactIndicator(describe_update.ErrorMessage);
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
        #region 图片提交服务
        /// <summary>
        /// Uploads each byte array in IosImage to blob storage and records the resulting blob URL,
        /// together with Type, in miniHouseImg.images for SaveEdit to post.
        /// </summary>
        private async Task PostAddIndoorImageFunc(ObservableCollection<MediaFile> MediaFile, ObservableCollection<byte[]> IosImage, string Type)
        {
            // Without network nothing is uploaded and imageUploadFailed stays false.
            bool NetWork = await CheckNetWork(true);
            if (NetWork)
            {
                // The storage connection string and container name are fetched on each call, so
                // once per category that has pictures.
                PostImgConnModel dataInfo = await _meService.GetConnStrFunc();
                string connectionString = dataInfo.storageConnectionString;
                string contianerName = dataInfo.containerSecondHandHouse;
                // Any exception ends the loop with a failure toast. Images uploaded before it stay
                // in miniHouseImg.images and are still posted by SaveEdit.
                try
                {
                    //链接到azure
                    CloudStorageAccount account = CloudStorageAccount.Parse(connectionString);
                    CloudBlobClient blobClient = account.CreateCloudBlobClient();
                    CloudBlobContainer container = blobClient.GetContainerReference(contianerName);
                    // 压缩
                    if (IosImage != null && IosImage.Count > 0)//ios
                    {
                        for (int i = 0; i < IosImage.Count; i++)
                        {
                            FenviVex.Services.MiniShop.Images images_ios = new FenviVex.Services.MiniShop.Images();
                            Stream srcStream = new MemoryStream(IosImage[i]);
                            // Every picture goes through the platform resizer before upload, so
                            // the stored blob holds the resized bytes rather than the original.
                            byte[] resizedData = ResizeImage(srcStream);

                            Stream stream = new MemoryStream(resizedData);
                            // A new GUID string gives each blob a fresh name in the container.
                            var imageId = Guid.NewGuid().ToString();
                            CloudBlockBlob imageBlob = container.GetBlockBlobReference(imageId);
                            await imageBlob.UploadFromStreamAsync(stream);
                            // Only a blob with a URI is recorded, and that URI is the URL
                            // PostAddImg later sends.
                            if (imageBlob.Uri != null)
                            {
                                images_ios.imageUrl = imageBlob.Uri.ToString();
                                images_ios.type = Type;
                                miniHouseImg.images.Add(images_ios);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Images uploaded before the exception stay in the list and are still posted,
                    // but the success toast is withheld.
                    imageUploadFailed = true;
                    ShowToactIndicator("图片上传失败");
                }
            }
        }
        /// <summary>
        /// Copies the whole stream into an array and passes it to the platform service with the
        /// fixed arguments 800, 600 and 80. Reading it in one call relies on the caller's
        /// MemoryStream, whose Length is known and whose Read returns all of its bytes at once.
        /// </summary>
        private byte[] ResizeImage(Stream stream)
        {
            byte[] imageData = new byte[stream.Length];
            stream.Read(imageData, 0, imageData.Length);
            // Rewinds the source stream to its start after reading it.
            stream.Seek(0, SeekOrigin.Begin);
            byte[] resizedImageData = _platformService.ResizeImage(imageData, 800, 600, 80);
            return resizedImageData;
        }
        /// <summary>
        /// URLs on the SIS blob account are fetched as bytes through SIS_DownlowdBlob, using the
        /// settings loaded in Init. Any other URL is handed to the image control to load from the
        /// web. url must not be null; Init passes only non-empty URLs.
        /// </summary>
        private async Task<ImageSource> DownLoadImageAsync(string url)
        {
            if (url.Contains(_postInfoResult.AzureBlobAccount))
            {
                List<string> urlLists = new List<string>();
                urlLists.Add(url);
                // A single-item list is sent, and only the first returned array is used.
                List<byte[]> sislist = await SIS_DownlowdBlob(urlLists, _postInfoResult);
                if (sislist != null && sislist.Count > 0)
                {
                    // The factory builds a fresh MemoryStream from the same bytes each time it
                    // runs, so the image can be loaded again after an earlier stream was consumed.
                    return ImageSource.FromStream(() =>
                    {
                        MemoryStream sourcestream = new MemoryStream(sislist[0]);
                        sourcestream.Position = 0;
                        return sourcestream;
                    });
                }
            }
            else
            {
                // Builds a Uri from the string, so a malformed URL throws here instead of
                // returning null.
                return Xamarin.Forms.ImageSource.FromUri(new Uri(url));
            }
            // Reached only when the URL matched the SIS account and no bytes came back. Init then
            // stores null as the item's Source.
            return null;
        }
        #endregion
    }
}
