/*
 * Backs a page for editing an existing listing. Init loads the listing by id and decides which
 * field rows are visible for its property type. It then downloads the listing's photos into three
 * category lists, whose delete buttons queue server image ids for removal. Title and description
 * are edited on separate pages pushed by EditTitle and EditDescribe, and their results come back
 * through ReverseInit into both the displayed text and minishop.minishopdetails. SaveEdit sends
 * title and description, uploads newly picked photos to blob storage, posts the added and removed
 * images, and pops the page. CanExecute lets only one save run at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Settings;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using FenviVex.Services.MiniShop;
using FreshMvvm;
using FenviVex.Models;
using Plugin.Media.Abstractions;
using System.IO;
using FenviVex.Services;
using FenviVex.Models.Comman;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using FenviVex.Models.MimShopModel;
using Plugin.Settings.Abstractions;
using FenviVex.Common;

namespace FenviVex.PageModels.MiniShop
{


    /// <summary>
    /// Relies on BasePageModel for the network check, the busy, toast and success indicators,
    /// CoreMethods navigation and SIS_DownlowdBlob. The three services are received through the
    /// constructor.
    /// </summary>
    public class MiniShopEditLeaseHousePageModel : BasePageModel
    {
        private bool isPop = true;

        /// <summary>
        /// 是否允许点击
        /// </summary>
        private bool canExecute;
        /// <summary>
        /// 是否允许点击
        /// </summary>
        public bool CanExecute
        {
            get
            {
                return canExecute;
            }

            // The constructor sets this to true. SaveEdit sets it to false on entry and back to
            // true on every path out of its guarded block, so a second tap during a save does
            // nothing.
            set
            {
                if (canExecute == value)
                {
                    return;
                }

                canExecute = value;
                RaisePropertyChanged(nameof(CanExecute));

            }
        }



        //返回
        private Command _ReturnCommand;
        /// <summary>
        /// The constructor wires this to Return, which pops the page without running SaveEdit.
        /// </summary>
        public Command ReturnCommand
        {
            get
            {
                return _ReturnCommand;
            }

            set
            {
                if (object.Equals(_ReturnCommand, value))
                {
                    return;
                }

                _ReturnCommand = value;
                RaisePropertyChanged(nameof(ReturnCommand));

            }
        }

        //编辑标题
        private Command _EditTitleCommand;
        /// <summary>
        /// Wired to EditTitle. ReverseInit treats a returned MiniShopEdit with id 1 as the title
        /// result.
        /// </summary>
        public Command EditTitleCommand
        {
            get
            {
                return _EditTitleCommand;
            }

            set
            {
                if (object.Equals(_EditTitleCommand, value))
                {
                    return;
                }

                _EditTitleCommand = value;
                RaisePropertyChanged(nameof(EditTitleCommand));

            }
        }


        /// <summary>
        /// Wired to EditDescribe. ReverseInit treats a returned MiniShopEdit with id 2 as the
        /// description result.
        /// </summary>
        private Command _EditDescribeCommand;
        /// <summary>
        /// 编辑描述页面
        /// </summary>
        public Command EditDescribeCommand
        {
            get
            {
                return _EditDescribeCommand;
            }

            set
            {
                if (object.Equals(_EditDescribeCommand, value))
                {
                    return;
                }

                _EditDescribeCommand = value;
                RaisePropertyChanged(nameof(EditDescribeCommand));

            }
        }

        /// <summary>
        /// The working copy of the listing. Init fills it from GetDetails, ReverseInit writes
        /// edited title and description into minishopdetails, and SaveEdit reads its id for every
        /// request. It is created in the constructor, so it is never null before Init runs.
        /// </summary>
        private MiniShopLeaseDetailsInfoID _minishop;
        /// <summary>
        /// 小店发布信息
        /// </summary>
        public MiniShopLeaseDetailsInfoID minishop
        {
            get
            {
                return _minishop;
            }

            set
            {
                if (object.Equals(_minishop, value))
                {
                    return;
                }

                _minishop = value;
                RaisePropertyChanged(nameof(minishop));

            }
        }




        /// <summary>
        /// Used only by ResizeImage, to shrink photos before upload.
        /// </summary>
        private IPlatformService _platFormService;

        /// <summary>
        /// Loads the listing, sends the title and description updates, and posts the added and
        /// removed images.
        /// </summary>
        private IMiniShopMeService _miniShopMeService;

        /// <summary>
        /// Supplies the SIS blob settings read in Init, and the storage connection string and
        /// container name used for uploads.
        /// </summary>
        private IMeService _meService;

        /// <summary>
        /// Set at the start of Init, before any photo is fetched. DownLoadImageAsync checks each
        /// URL against its AzureBlobAccount and passes it to SIS_DownlowdBlob.
        /// </summary>
        private SISBlobSettingsOutput _postInfoResult;


        /// <summary>
        /// This and the following text rows are display values filled by MiniShopInfo from
        /// minishopdetails. Each setter raises PropertyChanged only when the text changes, using an
        /// ordinal comparison.
        /// </summary>
        private string _HousesLabelNameText;
        /// <summary>
        /// 房源名称内容
        /// </summary>
        public string HousesLabelNameText
        {
            get
            {
                return _HousesLabelNameText;
            }

            set
            {
                if (string.Equals(_HousesLabelNameText, value))
                {
                    return;
                }

                _HousesLabelNameText = value;
                RaisePropertyChanged(nameof(HousesLabelNameText));

            }
        }

        /// <summary>
        /// Holds Industry for 商铺 listings and decorationType for residential ones, or "--" when the
        /// source is empty. Its label comes from DecorateText.
        /// </summary>
        private string _DecorateNameText;
        /// <summary>
        /// 装修内容
        /// </summary>
        public string DecorateNameText
        {
            get
            {
                return _DecorateNameText;
            }

            set
            {
                if (string.Equals(_DecorateNameText, value))
                {
                    return;
                }

                _DecorateNameText = value;
                RaisePropertyChanged(nameof(DecorateNameText));

            }
        }

        /// <summary>
        /// Holds Property for 写字楼 listings and toward for residential ones, under the TowardText
        /// label. Unlike the decorate row, no "--" fallback is applied.
        /// </summary>
        private string _TowardNameText;
        /// <summary>
        /// 朝向内容
        /// </summary>
        public string TowardNameText
        {
            get
            {
                return _TowardNameText;
            }

            set
            {
                if (string.Equals(_TowardNameText, value))
                {
                    return;
                }

                _TowardNameText = value;
                RaisePropertyChanged(nameof(TowardNameText));

            }
        }

        /// <summary>
        /// Filled from houseDelegate by MiniShopInfo.
        /// </summary>
        private string _EntrustNameText;
        /// <summary>
        /// 委托内容
        /// </summary>
        public string EntrustNameText
        {
            get
            {
                return _EntrustNameText;
            }

            set
            {
                if (string.Equals(_EntrustNameText, value))
                {
                    return;
                }

                _EntrustNameText = value;
                RaisePropertyChanged(nameof(EntrustNameText));

            }
        }


        private string _AreaNumberText;
        /// <summary>
        /// 面积内容
        /// </summary>
        public string AreaNumberText
        {
            get
            {
                return _AreaNumberText;
            }

            set
            {
                if (string.Equals(_AreaNumberText, value))
                {
                    return;
                }

                _AreaNumberText = value;
                RaisePropertyChanged(nameof(AreaNumberText));

            }
        }

        private string _PriceNumberText;
        /// <summary>
        /// 价格内容
        /// </summary>
        public string PriceNumberText
        {
            get
            {
                return _PriceNumberText;
            }

            set
            {
                if (string.Equals(_PriceNumberText, value))
                {
                    return;
                }

                _PriceNumberText = value;
                RaisePropertyChanged(nameof(PriceNumberText));

            }
        }

        /// <summary>
        /// DoorModelRoomText, DoorModelHallText and DoorModelWhoText are the three pieces
        /// MiniShopInfo cuts from roomType. They keep their previous values when roomType is null
        /// or empty.
        /// </summary>
        private string _DoorModelRoomText;
        /// <summary>
        /// 门店号室内容
        /// </summary>
        public string DoorModelRoomText
        {
            get
            {
                return _DoorModelRoomText;
            }

            set
            {
                if (string.Equals(_DoorModelRoomText, value))
                {
                    return;
                }

                _DoorModelRoomText = value;
                RaisePropertyChanged(nameof(DoorModelRoomText));

            }
        }


        private string _DoorModelHallText;
        /// <summary>
        /// 门型厅内容
        /// </summary>
        public string DoorModelHallText
        {
            get
            {
                return _DoorModelHallText;
            }

            set
            {
                if (string.Equals(_DoorModelHallText, value))
                {
                    return;
                }

                _DoorModelHallText = value;
                RaisePropertyChanged(nameof(DoorModelHallText));

            }
        }


        private string _DoorModelWhoText;
        /// <summary>
        /// 门型卫内容
        /// </summary>
        public string DoorModelWhoText
        {
            get
            {
                return _DoorModelWhoText;
            }

            set
            {
                if (string.Equals(_DoorModelWhoText, value))
                {
                    return;
                }

                _DoorModelWhoText = value;
                RaisePropertyChanged(nameof(DoorModelWhoText));

            }
        }


        /// <summary>
        /// Filled from saleStatus as is.
        /// </summary>
        private string _StateNameText;
        /// <summary>
        /// 状态内容
        /// </summary>
        public string StateNameText
        {
            get
            {
                return _StateNameText;
            }

            set
            {
                if (string.Equals(_StateNameText, value))
                {
                    return;
                }

                _StateNameText = value;
                RaisePropertyChanged(nameof(StateNameText));

            }
        }

        /// <summary>
        /// Filled from houseFrom as is.
        /// </summary>
        private string _SourceNameText;
        /// <summary>
        /// 来源内容
        /// </summary>
        public string SourceNameText
        {
            get
            {
                return _SourceNameText;
            }

            set
            {
                if (string.Equals(_SourceNameText, value))
                {
                    return;
                }

                _SourceNameText = value;
                RaisePropertyChanged(nameof(SourceNameText));

            }
        }

        /// <summary>
        /// Photos already on the server in the 室内图片 category. Deleting one through its button
        /// queues its ImageId in ImgIdList. Replacing the whole collection also raises IndoorMax,
        /// since that count is derived from it.
        /// </summary>
        private ObservableCollection<ImageData> _InDoorImgList;
        /// <summary>
        /// 室内图片
        /// </summary>
        public ObservableCollection<ImageData> InDoorImgList
        {
            get
            {
                return _InDoorImgList;
            }

            set
            {
                if (object.Equals(_InDoorImgList, value))
                {
                    return;
                }

                _InDoorImgList = value;
                RaisePropertyChanged(nameof(IndoorMax));
                RaisePropertyChanged(nameof(InDoorImgList));

            }
        }

        /// <summary>
        /// Server photos in the 房型图片 category. Replacing the collection also raises HouseTypeMax.
        /// </summary>
        private ObservableCollection<ImageData> _HouseTypeImgList;
        /// <summary>
        /// 房型图
        /// </summary>
        public ObservableCollection<ImageData> HouseTypeImgList
        {
            get
            {
                return _HouseTypeImgList;
            }

            set
            {
                if (object.Equals(_HouseTypeImgList, value))
                {
                    return;
                }

                _HouseTypeImgList = value;
                RaisePropertyChanged(nameof(HouseTypeMax));
                RaisePropertyChanged(nameof(HouseTypeImgList));

            }
        }

        /// <summary>
        /// Server photos in the 外景图片 category. Replacing the collection also raises OutDoorMax.
        /// </summary>
        private ObservableCollection<ImageData> _OutDoorImgList;
        /// <summary>
        /// 小区外景图
        /// </summary>
        public ObservableCollection<ImageData> OutDoorImgList
        {
            get
            {
                return _OutDoorImgList;
            }

            set
            {
                if (object.Equals(_OutDoorImgList, value))
                {
                    return;
                }

                _OutDoorImgList = value;
                RaisePropertyChanged(nameof(OutDoorMax));
                RaisePropertyChanged(nameof(OutDoorImgList));

            }
        }

        /// <summary>
        /// 房型图还能添加的数量
        /// </summary>
        public int HouseTypeMax
        {
            get
            {
                // Remaining slots out of 6, computed on each read. With 4 loaded photos this gives
                // 2, and it goes below zero if the server returns more than 6 of this category.
                return 6 - HouseTypeImgList.Count;
            }
        }


        /// <summary>
        /// 室内图还能添加的数量
        /// </summary>
        public int IndoorMax
        {
            get
            {
                // Remaining slots out of 15; for example, 12 loaded photos leave 3.
                return 15 - InDoorImgList.Count;
            }
        }


        /// <summary>
        /// 外景图还能添加的数量
        /// </summary>
        public int OutDoorMax
        {
            get
            {
                // Remaining slots out of 10; for example, 10 loaded photos leave 0.
                return 10 - OutDoorImgList.Count;
            }
        }


        /// <summary>
        /// Raw bytes of picked photos not yet uploaded. SaveEdit resizes each one and uploads it
        /// under the 房型图片 category. Created empty in the constructor.
        /// </summary>
        private ObservableCollection<byte[]> _HouseTypeImgListIOS;
        /// <summary>
        /// 上传房型图片
        /// </summary>
        public ObservableCollection<byte[]> HouseTypeImgListIOS
        {
            get
            {
                return _HouseTypeImgListIOS;
            }

            set
            {
                if (object.Equals(_HouseTypeImgListIOS, value))
                {
                    return;
                }

                _HouseTypeImgListIOS = value;
                RaisePropertyChanged(nameof(HouseTypeImgListIOS));

            }
        }

        /// <summary>
        /// Pending photo bytes that SaveEdit uploads under 室内图片.
        /// </summary>
        private ObservableCollection<byte[]> _InDoorImgListIOS;
        /// <summary>
        /// 上传室内图
        /// </summary>
        public ObservableCollection<byte[]> InDoorImgListIOS
        {
            get
            {
                return _InDoorImgListIOS;
            }

            set
            {
                if (object.Equals(_InDoorImgListIOS, value))
                {
                    return;
                }

                _InDoorImgListIOS = value;
                RaisePropertyChanged(nameof(InDoorImgListIOS));

            }
        }

        /// <summary>
        /// Pending photo bytes that SaveEdit uploads under 外景图片.
        /// </summary>
        private ObservableCollection<byte[]> _OutDoorImgListIOS;
        /// <summary>
        /// 上传外景图
        /// </summary>
        public ObservableCollection<byte[]> OutDoorImgListIOS
        {
            get
            {
                return _OutDoorImgListIOS;
            }

            set
            {
                if (object.Equals(_OutDoorImgListIOS, value))
                {
                    return;
                }

                _OutDoorImgListIOS = value;
                RaisePropertyChanged(nameof(OutDoorImgListIOS));

            }
        }

        /// <summary>
        /// Request body for the title update. SaveEdit sets its id and text, BlackListTitle and
        /// SaveEdit both send it, and each response replaces title_update.
        /// </summary>
        EditTitle title = new EditTitle();
        UpdateTitle title_update = new UpdateTitle();

        /// <summary>
        /// Same pattern for the description. describe_update holds the latest UpdateDescInfo
        /// result, whose isUpdate SaveEdit checks before leaving the page.
        /// </summary>
        EditDescribe describe = new EditDescribe();
        UpdateDesc describe_update = new UpdateDesc();

        /// <summary>
        /// 上传室内图片
        /// </summary>
        private MiniHouseImg _miniHouseImg;
        /// <summary>
        /// 上传室内图片
        /// </summary>
        public MiniHouseImg miniHouseImg
        {
            // Collects one Images entry per photo uploaded during the current save. SaveEdit posts
            // it with the listing id, then clears images so the next save starts empty.
            get
            {
                return _miniHouseImg;
            }

            set
            {
                if (object.Equals(_miniHouseImg, value))
                {
                    return;
                }

                _miniHouseImg = value;
                RaisePropertyChanged(nameof(miniHouseImg));

            }
        }



        /// <summary>
        /// Displayed title, or the placeholder 请输入房源标题. SaveEdit builds the update from this text
        /// rather than from minishopdetails.title, and turns the placeholder into an empty string.
        /// </summary>
        private string _EditTitleNameText;
        /// <summary>
        /// 编辑标题的内容
        /// </summary>
        public string EditTitleNameText
        {
            get
            {
                return _EditTitleNameText;
            }

            set
            {
                if (string.Equals(_EditTitleNameText, value))
                {
                    return;
                }

                _EditTitleNameText = value;
                RaisePropertyChanged(nameof(EditTitleNameText));

            }
        }

        /// <summary>
        /// Displayed description, or the placeholder 请输入房源描述. SaveEdit replaces the placeholder
        /// with an empty string before sending.
        /// </summary>
        private string _EditDescribeNameText;
        /// <summary>
        /// 编辑描述的内容
        /// </summary>
        public string EditDescribeNameText
        {
            get
            {
                return _EditDescribeNameText;
            }

            set
            {
                if (string.Equals(_EditDescribeNameText, value))
                {
                    return;
                }

                _EditDescribeNameText = value;
                RaisePropertyChanged(nameof(EditDescribeNameText));

            }
        }

        /// <summary>
        /// One instance is reused as the navigation parameter for both editor pages. EditTitle and
        /// EditDescribe overwrite its id and context before each push.
        /// </summary>
        private IdContext _id_context;
        /// <summary>
        /// 页面传值跳转用
        /// </summary>
        public IdContext id_context
        {
            get
            {
                return _id_context;
            }

            set
            {
                if (object.Equals(_id_context, value))
                {
                    return;
                }

                _id_context = value;
                RaisePropertyChanged(nameof(id_context));

            }
        }

        /// <summary>
        /// The last value returned by an editor page. ReverseInit sets it to null when the returned
        /// data is not a MiniShopEdit.
        /// </summary>
        private MiniShopEdit _edit_context;
        /// <summary>
        /// 编辑返回的值
        /// </summary>
        public MiniShopEdit edit_context
        {
            get
            {
                return _edit_context;
            }

            set
            {
                if (object.Equals(_edit_context, value))
                {
                    return;
                }

                _edit_context = value;
                RaisePropertyChanged(nameof(edit_context));

            }
        }


        /// <summary>
        /// Heading built in Init as propertyType followed by " —— 流通".
        /// </summary>
        private string _Residential_BuyingSellingText;
        /// <summary>
        /// 住宅 商铺 写字楼
        /// </summary>
        public string Residential_BuyingSellingText
        {
            get
            {
                return _Residential_BuyingSellingText;
            }

            set
            {
                if (string.Equals(_Residential_BuyingSellingText, value))
                {
                    return;
                }

                _Residential_BuyingSellingText = value;
                RaisePropertyChanged(nameof(Residential_BuyingSellingText));

            }
        }

        /// <summary>
        /// This flag and the other row visibility flags start true in the constructor. Init then
        /// sets them by propertyType, with one branch each for 商铺, 写字楼 and any other value.
        /// </summary>
        private bool _isDoorModel;
        /// <summary>
        /// 住宅门型显示
        /// </summary>
        public bool isDoorModel
        {
            get
            {
                return _isDoorModel;
            }

            set
            {
                if (_isDoorModel == value)
                {
                    return;
                }

                _isDoorModel = value;
                RaisePropertyChanged(nameof(isDoorModel));

            }
        }

        private bool _isTypeLayout;
        /// <summary>
        /// 住宅类型显示
        /// </summary>
        public bool isTypeLayout
        {
            get
            {
                return _isTypeLayout;
            }

            set
            {
                if (_isTypeLayout == value)
                {
                    return;
                }

                _isTypeLayout = value;
                RaisePropertyChanged(nameof(isTypeLayout));

            }
        }

        private bool _isStatusQuoLayout;
        /// <summary>
        /// 住宅现状显示
        /// </summary>
        public bool isStatusQuoLayout
        {
            get
            {
                return _isStatusQuoLayout;
            }

            set
            {
                if (_isStatusQuoLayout == value)
                {
                    return;
                }

                _isStatusQuoLayout = value;
                RaisePropertyChanged(nameof(isStatusQuoLayout));

            }
        }




        /// <summary>
        /// Label for the DecorateNameText row. Init sets it to 行业 for 商铺 and 装修 for residential
        /// listings; for 写字楼 the row is hidden and this stays unset.
        /// </summary>
        private string _DecorateText;
        /// <summary>
        /// 装修
        /// </summary>
        public string DecorateText
        {
            get
            {
                return _DecorateText;
            }

            set
            {
                if (string.Equals(_DecorateText, value))
                {
                    return;
                }

                _DecorateText = value;
                RaisePropertyChanged(nameof(DecorateText));

            }
        }

        /// <summary>
        /// Label for the TowardNameText row: 产权 for 写字楼 and 朝向 for residential listings. For 商铺 the
        /// row is hidden.
        /// </summary>
        private string _TowardText;
        /// <summary>
        /// 朝向
        /// </summary>
        public string TowardText
        {
            get
            {
                return _TowardText;
            }

            set
            {
                if (string.Equals(_TowardText, value))
                {
                    return;
                }

                _TowardText = value;
                RaisePropertyChanged(nameof(TowardText));

            }
        }

        private bool _isDecoratesLayout;
        /// <summary>
        /// 装修控件是否显示
        /// </summary>
        public bool isDecoratesLayout
        {
            get
            {
                return _isDecoratesLayout;
            }

            set
            {
                if (_isDecoratesLayout == value)
                {
                    return;
                }

                _isDecoratesLayout = value;
                RaisePropertyChanged(nameof(isDecoratesLayout));

            }
        }

        private bool _isTowardsLayout;
        /// <summary>
        /// 朝向控件控件是否显示
        /// </summary>
        public bool isTowardsLayout
        {
            get
            {
                return _isTowardsLayout;
            }

            set
            {
                if (_isTowardsLayout == value)
                {
                    return;
                }

                _isTowardsLayout = value;
                RaisePropertyChanged(nameof(isTowardsLayout));

            }
        }


        /// <summary>
        /// architectType, or "--" when empty. Only 写字楼 listings show this row.
        /// </summary>
        private string _TypeLabelNameText;
        /// <summary>
        /// 类型控件内容
        /// </summary>
        public string TypeLabelNameText
        {
            get
            {
                return _TypeLabelNameText;
            }

            set
            {
                if (string.Equals(_TypeLabelNameText, value))
                {
                    return;
                }

                _TypeLabelNameText = value;
                RaisePropertyChanged(nameof(TypeLabelNameText));

            }
        }

        /// <summary>
        /// decorationType, or "--" when empty. Shown for 商铺 and 写字楼; residential listings show
        /// decorationType in the decorate row instead.
        /// </summary>
        private string _StatusQuoNameText;
        /// <summary>
        /// 现状控件内容
        /// </summary>
        public string StatusQuoNameText
        {
            get
            {
                return _StatusQuoNameText;
            }

            set
            {
                if (string.Equals(_StatusQuoNameText, value))
                {
                    return;
                }

                _StatusQuoNameText = value;
                RaisePropertyChanged(nameof(StatusQuoNameText));

            }
        }
        /// <summary>
        /// Set true in the constructor and again by Init when loaded images exist. Nothing in this
        /// class sets it false.
        /// </summary>
        private bool _isEditImageGrid;
        /// <summary>
        /// 编辑图片
        /// </summary>
        public bool isEditImageGrid
        {
            get
            {
                return _isEditImageGrid;
            }

            set
            {
                if (_isEditImageGrid == value)
                {
                    return;
                }

                _isEditImageGrid = value;
                RaisePropertyChanged(nameof(isEditImageGrid));

            }
        }

        /// <summary>
        /// Ids of server images the user removed. Each delete handler appends to this list, and
        /// SaveEdit posts it after the uploads and then clears it. Duplicate ids are not filtered.
        /// </summary>
        private List<int> _ImgIdList;
        /// <summary>
        /// 需要删除的图片id集合
        /// </summary>
        public List<int> ImgIdList
        {
            get
            {
                return _ImgIdList;
            }

            set
            {
                if (object.Equals(_ImgIdList, value))
                {
                    return;
                }

                _ImgIdList = value;
                RaisePropertyChanged(nameof(ImgIdList));

            }
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        private MediaFile postImgMedFile = null;

        /// <summary>
        /// Reset to false before the upload phase of each save, and set when a storage call in
        /// PostAddIndoorImageFunc throws. While set, the success toast is not shown.
        /// </summary>
        private bool imageUploadFailed;

        /// <summary>
        /// Raw result of GetDetails, which Init copies into minishop.minishopdetails.
        /// </summary>
        private MiniShopDetailsInfo _minishop_detail;
        /// <summary>
        /// new 小店详情
        /// </summary>
        public MiniShopDetailsInfo minishop_detail
        {
            get
            {
                return _minishop_detail;
            }

            set
            {
                if (object.Equals(_minishop_detail, value))
                {
                    return;
                }

                _minishop_detail = value;
                RaisePropertyChanged(nameof(minishop_detail));

            }
        }

        /// <summary>
        /// Wired to SaveEdit. CanExecute is checked inside SaveEdit, not by the command.
        /// </summary>
        private Command _SaveEditCommand;
        /// <summary>
        /// 保存编辑信息
        /// </summary>
        public Command SaveEditCommand
        {
            get
            {
                return _SaveEditCommand;
            }

            set
            {
                if (object.Equals(_SaveEditCommand, value))
                {
                    return;
                }

                _SaveEditCommand = value;
                RaisePropertyChanged(nameof(SaveEditCommand));

            }
        }



        /// <summary>
        /// Holds the PostAddImg result from the latest save. Its isAddImg value feeds the success
        /// toast.
        /// </summary>
        AddImg addimg = new AddImg(); //添加图片
        DeleteImg deleteimg = new DeleteImg(); //删除图片



        /// <summary>
        /// Creates every collection and the minishop, id_context and edit_context objects up front,
        /// so Init, the delete handlers and SaveEdit can use them without null checks. The
        /// visibility flags start true and Init narrows them once propertyType is known.
        /// </summary>
        public MiniShopEditLeaseHousePageModel(IMiniShopMeService miniShopMeService, IMeService meService, IPlatformService platformService)
        {

            CanExecute = true;
            // The upload queues start empty, so SaveEdit's count checks see zero until bytes are
            // added.
            this.HouseTypeImgListIOS = new ObservableCollection<byte[]>();
            this.InDoorImgListIOS = new ObservableCollection<byte[]>();
            this.OutDoorImgListIOS = new ObservableCollection<byte[]>();

            this._platFormService = platformService;
            _meService = meService;
            _miniShopMeService = miniShopMeService;

            # region 事件
            ReturnCommand = new Command(Return);
            EditTitleCommand = new Command(EditTitle);
            EditDescribeCommand = new Command(EditDescribe);
            # endregion



            minishop = new MiniShopLeaseDetailsInfoID();
            id_context = new IdContext();
            edit_context = new MiniShopEdit();

            SaveEditCommand = new Command(SaveEdit);

            isDoorModel = true;
            isTypeLayout = true;
            isStatusQuoLayout = true;
            isEditImageGrid = true;

            //图  
            InDoorImgList = new ObservableCollection<ImageData>();
            // The three display lists must exist before anything reads HouseTypeMax, IndoorMax or
            // OutDoorMax, because those properties dereference them.
            HouseTypeImgList = new ObservableCollection<ImageData>();
            OutDoorImgList = new ObservableCollection<ImageData>();
            ImgIdList = new List<int>();
            miniHouseImg = new MiniHouseImg();
            // images must exist before the first save, since PostAddIndoorImageFunc appends to it
            // and SaveEdit clears it.
            miniHouseImg.images = new List<Images>();

            this.isDecoratesLayout = true;
            this.isTowardsLayout = true;
        }

        /// <summary>
        /// Delete handler bound to each loaded 室内图片 item; obj is expected to be the tapped
        /// ImageData. The item leaves the visible list at once, so IndoorMax reads one higher. The
        /// server copy is removed only when SaveEdit posts ImgIdList.
        /// </summary>
        private void DeleteInDoor(object obj)
        {
            ImageData ctx = obj as ImageData;
            this.InDoorImgList.Remove(ctx);
            ImgIdList.Add(ctx.ImageId);
        }

        /// <summary>
        /// Same as DeleteInDoor, for 房型图片 items.
        /// </summary>
        private void DeleteRoom(object obj)
        {
            ImageData ctx = obj as ImageData;
            this.HouseTypeImgList.Remove(ctx);
            ImgIdList.Add(ctx.ImageId);
        }

        /// <summary>
        /// Same as DeleteInDoor, for 外景图片 items.
        /// </summary>
        private void DeleteOutDoor(object obj)
        {
            ImageData ctx = obj as ImageData;
            this.OutDoorImgList.Remove(ctx);
            ImgIdList.Add(ctx.ImageId);
        }

        /// <summary>
        /// Expects initData to be the listing id; with null, nothing is loaded and every field
        /// keeps its constructor value. The method is async void, so the caller does not wait for
        /// it, and each awaited step fills bound properties as it completes.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            // Fetched first, even when there is no id, because DownLoadImageAsync reads
            // AzureBlobAccount from it for every photo.
            this._postInfoResult = await _meService.GetSisConnStrFunc();

            if (initData != null)
            {
                // This is an unboxing cast, so initData must be a boxed int or the line throws
                // InvalidCastException.
                int minishopId = (int)initData;

                // GetDetails may return null; in that case minishop keeps its previous contents.
                minishop_detail = await _miniShopMeService.GetDetails(minishopId);



                if (minishop_detail != null)
                {


                    minishop.minishopdetails = minishop_detail;

                    minishop.id = minishop_detail.id;
                    // For example, propertyType 写字楼 gives the heading 写字楼 —— 流通.
                    minishop._logo = minishop_detail.propertyType + " —— 流通";
                    minishop.propertyType = minishop_detail.propertyType;

                    if (minishop.minishopdetails != null)
                    {
                        minishop.minishopdetails.description = minishop_detail.description;
                    }

                }

                if (minishop != null)
                {
                    this.Residential_BuyingSellingText = minishop._logo;

                    // Branches on the exact propertyType string. For 商铺, the door model, type and
                    // toward rows are hidden, and the decorate row is relabeled 行业.
                    if (minishop.propertyType == "商铺")
                    {
                        this.isDoorModel = false;
                        this.isTypeLayout = false;
                        this.isStatusQuoLayout = true;
                        this.isDecoratesLayout = true;
                        this.isTowardsLayout = false;
                        this.DecorateText = "行业";
                        // IsNullOrEmpty maps both null and "" to "--".
                        this.DecorateNameText = string.IsNullOrEmpty(minishop.minishopdetails.Industry) == true ? "--" : minishop.minishopdetails.Industry;
                    }
                    else if (minishop.propertyType == "写字楼")
                    {
                        // For 写字楼, the type, status and toward rows are shown, with the toward row
                        // relabeled 产权 and showing Property as is. The door model and decorate
                        // rows are hidden.
                        this.isDoorModel = false;
                        this.isTypeLayout = true;
                        this.isStatusQuoLayout = true;
                        this.isDecoratesLayout = false;
                        this.isTowardsLayout = true;
                        this.TowardText = "产权";
                        this.TowardNameText = minishop.minishopdetails.Property;
                    }
                    else
                    {
                        // Any other value, null included, is handled as residential: door model,
                        // decorate and toward rows shown, type and status rows hidden.
                        this.isDoorModel = true;
                        this.isTypeLayout = false;
                        this.isStatusQuoLayout = false;
                        this.isDecoratesLayout = true;
                        this.isTowardsLayout = true;
                        this.DecorateText = "装修";
                        this.TowardText = "朝向";
                        this.DecorateNameText = string.IsNullOrEmpty(minishop.minishopdetails.decorationType) == true ? "--" : minishop.minishopdetails.decorationType;
                        this.TowardNameText = minishop.minishopdetails.toward;
                    }

                    //图片--SIS
                    if (minishop.minishopdetails != null && minishop.minishopdetails.images != null && minishop.minishopdetails.images.Count > 0)
                    {
                        isEditImageGrid = true;

                        // Each image goes to at most one list, chosen by its exact type string;
                        // entries with another type or an empty imageUrl are skipped. Downloads
                        // are awaited one at a time, so each list keeps the server's order.
                        for (int i = 0; i < minishop.minishopdetails.images.Count; i++)
                        {
                            //室内图片
                            if (minishop.minishopdetails.images[i].type == "室内图片" && string.IsNullOrEmpty(minishop.minishopdetails.images[i].imageUrl) == false)
                            {
                                // ImageId keeps the server id so a later delete can be queued.
                                // DeleteCommand is bound to this category's handler.
                                ImageData inDoorImgItem = new ImageData
                                {
                                    Source = await DownLoadImageAsync(minishop.minishopdetails.images[i].imageUrl),
                                    ImageId = minishop.minishopdetails.images[i].id,
                                    DeleteCommand = new Command<object>(this.DeleteInDoor),
                                    DeleteImgVisible = true
                                };
                                this.InDoorImgList.Add(inDoorImgItem);
                            }
                            //房型图片
                            if (minishop.minishopdetails.images[i].type == "房型图片" && string.IsNullOrEmpty(minishop.minishopdetails.images[i].imageUrl) == false)
                            {
                                ImageData houseTypeImgList = new ImageData
                                {
                                    Source = await DownLoadImageAsync(minishop.minishopdetails.images[i].imageUrl),
                                    ImageId = minishop.minishopdetails.images[i].id,
                                    DeleteCommand = new Command<object>(this.DeleteRoom),
                                    DeleteImgVisible = true
                                };
                                this.HouseTypeImgList.Add(houseTypeImgList);
                            }
                            //外景图片
                            if (minishop.minishopdetails.images[i].type == "外景图片" && string.IsNullOrEmpty(minishop.minishopdetails.images[i].imageUrl) == false)
                            {
                                ImageData outDoorImgList = new ImageData
                                {
                                    Source = await DownLoadImageAsync(minishop.minishopdetails.images[i].imageUrl),
                                    ImageId = minishop.minishopdetails.images[i].id,
                                    DeleteCommand = new Command<object>(this.DeleteOutDoor),
                                    DeleteImgVisible = true
                                };
                                this.OutDoorImgList.Add(outDoorImgList);
                            }
                        }
                    }
                }



                // Runs only after every photo has been downloaded, so the text rows fill once the
                // image loop finishes.
                MiniShopInfo();


            }
        }

        /// <summary>
        /// Receives the data an editor page passes back when it is popped. A MiniShopEdit with id 1
        /// carries a title and id 2 a description; other ids change nothing.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            edit_context = returnedData as MiniShopEdit;
            if (edit_context != null)
            {

                //编辑标题返回的数据
                if (edit_context.id == 1)
                {

                    // Null and empty are treated alike, while whitespace-only text counts as a
                    // value.
                    if (edit_context.Titlecontext != null && edit_context.Titlecontext != "")
                    {
                        this.EditTitleNameText = edit_context.Titlecontext;

                        // Both the display and minishopdetails.title take the new value, so a
                        // later EditTitle hands it back to the editor.
                        minishop.minishopdetails.title = edit_context.Titlecontext;
                    }
                    else
                    {
                        // An empty result shows the placeholder but leaves minishopdetails.title
                        // unchanged. SaveEdit still sends an empty title, because it reads the
                        // displayed text.
                        this.EditTitleNameText = "请输入房源标题";
                    }
                }

                //编辑描述返回的数据
                if (edit_context.id == 2)
                {
                    if (edit_context.Describecontext != null && edit_context.Describecontext != "")
                    {
                        this.EditDescribeNameText = edit_context.Describecontext;
                        minishop.minishopdetails.description = edit_context.Describecontext;
                    }
                    else
                    {
                        // As with the title, minishopdetails.description is left unchanged here.
                        // SaveEdit sends an empty description because the placeholder is
                        // displayed.
                        this.EditDescribeNameText = "请输入房源描述";
                    }
                }
            }

        }

        /// <summary>
        /// Copies minishopdetails into the display properties. Init calls it after the photos load;
        /// it does nothing while minishop or minishopdetails is null.
        /// </summary>
        public void MiniShopInfo()
        {
            if (minishop != null)
            {
                // The area and price rows use ToString on totalArea and totalPrice. The type and
                // status rows fall back to "--" when their source is empty.
                if (minishop.minishopdetails != null)
                {
                    //房源名 
                    this.HousesLabelNameText = minishop.minishopdetails.name;

                    //面积
                    this.AreaNumberText = minishop.minishopdetails.totalArea.ToString();

                    //价格
                    this.PriceNumberText = minishop.minishopdetails.totalPrice.ToString();

                    //类型
                    this.TypeLabelNameText = string.IsNullOrEmpty(minishop.minishopdetails.architectType) == true ? "--" : minishop.minishopdetails.architectType;

                    //现状
                    this.StatusQuoNameText = string.IsNullOrEmpty(minishop.minishopdetails.decorationType) == true ? "--" : minishop.minishopdetails.decorationType;

                    //门型
                    if (minishop.minishopdetails.roomType != null && minishop.minishopdetails.roomType != "")
                    {
                        string roomNumber = "";
                        try
                        {
                            // roomType is split at the first 室 and the first 厅 after it. For
                            // 3室2厅1卫, IndexOf("室") is 1, so the room part is 3室; the rest is 2厅1卫,
                            // whose hall part is 2厅.
                            roomNumber = DoorModelRoomText = minishop.minishopdetails.roomType.Substring(0, minishop.minishopdetails.roomType.IndexOf("室") + 1);
                            // Without 室, IndexOf returns -1 and the room part is empty. Replace
                            // with an empty search string then throws ArgumentException, and the
                            // catch clears the hall text. The later Replace throws the same way,
                            // so all three parts end up empty.
                            string shi = minishop.minishopdetails.roomType.Replace(roomNumber, "");
                            // With 室 but no 厅, as in 2室1卫, the hall part is empty and the last
                            // part becomes 1卫.
                            DoorModelHallText = shi.Substring(0, shi.IndexOf("厅") + 1);
                        }
                        catch
                        {
                            DoorModelHallText = "";
                        }

                        try
                        {
                            // Removes the combined room and hall text, so 3室2厅1卫 leaves 1卫.
                            // Replace removes every occurrence, not only the leading one.
                            DoorModelWhoText = minishop.minishopdetails.roomType.Replace(roomNumber + DoorModelHallText, "");
                        }
                        catch
                        {
                            DoorModelWhoText = "";
                        }

                    }

                    //状态
                    this.StateNameText = minishop.minishopdetails.saleStatus;

                    //来源
                    this.SourceNameText = minishop.minishopdetails.houseFrom;

                    //委托
                    this.EntrustNameText = minishop.minishopdetails.houseDelegate;



                    //编辑标题
                    if (minishop.minishopdetails.title != null && minishop.minishopdetails.name != null && minishop.minishopdetails.title != "" && minishop.minishopdetails.title.Trim() != minishop.minishopdetails.name.Trim())
                    {
                        // A title counts as custom only when it is non-empty and differs from name
                        // after trimming. For title " Sunny " with name "Sunny", or a null title
                        // or name, the placeholder is shown instead.
                        this.EditTitleNameText = minishop.minishopdetails.title;
                    }
                    else
                    {
                        this.EditTitleNameText = "请输入房源标题";
                    }


                    //编辑描述
                    if (minishop.minishopdetails.description != null && minishop.minishopdetails.description != "")
                    {
                        this.EditDescribeNameText = minishop.minishopdetails.description;
                    }
                    else
                    {
                        // Null and empty descriptions both show the placeholder, which SaveEdit
                        // later sends as an empty string.
                        this.EditDescribeNameText = "请输入房源描述";
                    }
                }
            }
        }





        /// <summary>
        /// 返回按钮
        /// </summary>
        public void Return()
        {
            // FreshMvvm pop, not modal and animated. Nothing is saved.
            base.CoreMethods.PopPageModel(false, true);
        }

        /// <summary>
        /// 编辑标题
        /// </summary>
        public void EditTitle()
        {
            if (minishop != null)
            {
                id_context.id = minishop.id;
                if (minishop != null)
                {
                    id_context.id = minishop.id;
                    // A title equal to the listing name after trimming is treated as no title, so
                    // the editor opens empty instead of showing the name.
                    if (minishop.minishopdetails.title != null && minishop.minishopdetails.name != null && minishop.minishopdetails.title.Trim() == minishop.minishopdetails.name.Trim())
                    {
                        id_context.context = "";
                    }
                    else if (minishop.minishopdetails != null)
                    {
                        id_context.context = minishop.minishopdetails.title;
                    }
                    // Pushed non-modal with animation; the editor's result arrives in ReverseInit.
                    CoreMethods.PushPageModel<HousingTitlePageModel>(id_context, false, true);
                }
            }
        }

        /// <summary>
        /// 编辑描述
        /// </summary>
        public void EditDescribe()
        {
            if (minishop != null)
            {
                id_context.id = minishop.id;
                if (minishop.minishopdetails != null)
                {
                    // When minishopdetails is null, context keeps whatever the previous push left
                    // in the shared id_context.
                    id_context.context = minishop.minishopdetails.description;
                }
                CoreMethods.PushPageModel<HousingDescribePageModel>(id_context, false, true);
            }
        }

        /// <summary>
        /// Runs the save as one sequence. Title and description are checked and resent, new photos
        /// are uploaded, added and removed images are posted, and the page is left if either text
        /// update succeeded.
        /// </summary>
        public async void SaveEdit()
        {
            if (CanExecute)
            {
                // Cleared before the first await, so a repeated tap returns at once. It is
                // restored at the end whether the network check, a rejected text or the full save
                // ended the run.
                CanExecute = false;

                // Copied from the displayed text, which holds the placeholder when there is no
                // title or description. A title placeholder is copied as an empty string.
                title.titleOrDescription = this.EditTitleNameText != null && this.EditTitleNameText.Trim() == "请输入房源标题" ? "" : this.EditTitleNameText;
                // The id loaded in Init identifies the listing in both requests.
                title.id = minishop.id;

                // The description is copied as displayed, placeholder included; the placeholder is
                // swapped for an empty string just before sending.
                describe.titleOrDescription = this.EditDescribeNameText;
                describe.id = minishop.id;

                // Without network nothing is sent and the busy indicator is never shown.
                bool isInclude = await CheckNetWork(true);
                if (isInclude)
                {
                    ShowBusyIndicator("保存中");


                    //标题 描述的黑名单
                    bool isInclude1 = await this.BlackListTitle();
                    // BlackListTitle already sends the title update and BlackListDescribe the
                    // description update. Either returns false only for error 400, which ends the
                    // save before any photo is uploaded.
                    if (isInclude1)
                    {
                        bool isInclude2 = await this.BlackListDescribe();
                        if (isInclude2)
                        {

                            // title
                            if (title != null && describe != null)
                            {
                                // After both checks pass, the same two requests are sent again.
                                // Their results overwrite title_update and describe_update, which
                                // decide whether the page closes.
                                if (title.titleOrDescription != null && title.titleOrDescription.Trim() != "请输入房源标题")
                                {
                                    this.title_update = await this._miniShopMeService.UpdateTitleInfo(title);

                                }
                                else
                                {
                                    // Reached when the title text is null; it is then sent as an
                                    // empty string.
                                    title.titleOrDescription = "";

                                    this.title_update = await this._miniShopMeService.UpdateTitleInfo(title);
                                }

                                // describe
                                if (describe.titleOrDescription != null && describe.titleOrDescription.Trim() != "请输入房源描述")
                                {
                                    this.describe_update = await _miniShopMeService.UpdateDescInfo(describe);
                                }
                                else
                                {
                                    describe.titleOrDescription = "";

                                    this.describe_update = await _miniShopMeService.UpdateDescInfo(describe);
                                }
                            }

                            //保存图片
                            imageUploadFailed = false;
                            // Uploads run in the fixed order 房型图片, 室内图片, 外景图片, and each appends to
                            // miniHouseImg.images. The byte collections themselves are not
                            // changed.
                            if (this.HouseTypeImgListIOS != null && HouseTypeImgListIOS.Count > 0)
                            {
                                await PostAddIndoorImageFunc(null, this.HouseTypeImgListIOS, "房型图片");
                            }
                            if (this.InDoorImgListIOS != null && this.InDoorImgListIOS.Count > 0)
                            {
                                await PostAddIndoorImageFunc(null, this.InDoorImgListIOS, "室内图片");
                            }
                            if (this.OutDoorImgListIOS != null && this.OutDoorImgListIOS.Count > 0)
                            {
                                await PostAddIndoorImageFunc(null, this.OutDoorImgListIOS, "外景图片");
                            }

                            miniHouseImg.miniShopHouseId = minishop.id;
                            if (miniHouseImg != null)
                            {
                                // Posted even when no photo was uploaded, in which case its images
                                // list is empty.
                                this.addimg = await _miniShopMeService.PostAddImg(miniHouseImg);
                            }


                            // ImgIdList holds the ids of every loaded photo removed since the last
                            // save. It is sent after the additions, even when empty.
                            if (ImgIdList != null)
                            {
                                await _miniShopMeService.PostDeleteImg(ImgIdList);
                            }

                            // Cleared after both posts so a later save does not resend the same
                            // additions or deletions.
                            miniHouseImg.images.Clear();
                            ImgIdList?.Clear();

                            // The success toast needs no upload failure and a reported image
                            // addition or deletion, so a change to the text alone shows no toast.
                            if (this.miniHouseImg != null && !imageUploadFailed && (this.addimg.isAddImg || this.deleteimg.isdelete))
                            {
                                ShowSucessIndicator("编辑成功");
                            }

                            // Pops with 0 as the returned data when either text update reported
                            // success; otherwise the page stays open.
                            if (title_update.isUpdate || describe_update.isUpdate)
                            {
                                MiniShopReturn miniShopReturn = new MiniShopReturn();
                                miniShopReturn.Index = 3;

                                await CoreMethods.PopPageModel((object)0, false, true);
                            }
                        }
                    }
                    // Reached both after a full save and after a rejected title or description.
                    HideBusyIndicator();
                }
                CanExecute = true;
            }
        }

        /// <summary>
        /// 标题黑名单
        /// </summary>
        public async Task<bool> BlackListTitle()
        {
            // Starts true, so no network, or any failure other than errorNumber "400", lets the
            // save continue. For example, "500" returns true without a message, while "400" shows
            // the server's ErrorMessage and returns false.
            bool isInclude = true;

            bool isInclude1 = await CheckNetWork(true);
            if (isInclude1)
            {
                this.title_update = await _miniShopMeService.UpdateTitleInfo(title);

                if (title_update.isUpdate != true)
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
            return isInclude;
        }

        /// <summary>
        /// 描述黑名单
        /// </summary>
        public async Task<bool> BlackListDescribe()
        {
            // Same rules as BlackListTitle, applied to the description update and its errorNumber.
            bool isInclude = true;

            bool isInclude1 = await CheckNetWork(true);
            if (isInclude1)
            {
                this.describe_update = await _miniShopMeService.UpdateDescInfo(describe);

                if (describe_update.isUpdate != true)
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

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="MediaFile"></param>
        /// <param name="IOSImage"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        private async Task PostAddIndoorImageFunc(ObservableCollection<MediaFile> MediaFile, ObservableCollection<byte[]> IOSImage, string Type)
        {
            // Without network the method returns without uploading and without setting
            // imageUploadFailed.
            bool isInclude1 = await CheckNetWork(true);
            if (isInclude1)
            {
                // Fetches the connection string and container name on every call, so each category
                // with pending photos makes its own request.
                FenviVex.Models.PostImgConnModel connResult = await _meService.GetConnStrFunc();
                string storageConnectionString = connResult.storageConnectionString;
                string containerNameStr = connResult.containerSecondHandHouse;

                try
                {
                    // Any storage error from here on is caught. Photos uploaded before the
                    // failure stay in miniHouseImg.images and are still posted; later ones are
                    // dropped and a message is shown.
                    CloudStorageAccount storageAccount = CloudStorageAccount.Parse(storageConnectionString);
                    CloudBlobClient blobClient = storageAccount.CreateCloudBlobClient();
                    CloudBlobContainer container = blobClient.GetContainerReference(containerNameStr);//容器名称

                    //IOS
                    if (IOSImage != null && IOSImage.Count > 0)
                    {
                        // Photos are handled one at a time: each is resized, then uploaded as a
                        // block blob named by a new GUID, so blob names differ across photos and
                        // saves.
                        for (int i = 0; i < IOSImage.Count; i++)
                        {
                            Images images_ios = new Images();

                            Stream myStreamIOS = new MemoryStream(IOSImage[i]);
                            // The MemoryStream starts at position 0, so ResizeImage reads the full
                            // picked image.
                            byte[] resizedIOS = ResizeImage(myStreamIOS);
                            MemoryStream msIOS = new MemoryStream(resizedIOS);

                            //使用GUID作为名称存放
                            String guidIOS = System.Guid.NewGuid().ToString();
                            CloudBlockBlob imageBlobIOS = container.GetBlockBlobReference(guidIOS);
                            await imageBlobIOS.UploadFromStreamAsync(msIOS);

                            //把路径添加到images实体
                            if (imageBlobIOS.Uri != null)
                            {
                                // Only photos whose blob Uri is set are recorded, each tagged with
                                // the category string passed in.
                                images_ios.imageUrl = imageBlobIOS.Uri.ToString();
                                images_ios.type = Type;
                                miniHouseImg.images.Add(images_ios);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    imageUploadFailed = true;
                    ShowToactIndicator("图片上传失败");
                }
            }
        }

        /// <summary>
        /// 图片压缩 
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private byte[] ResizeImage(Stream stream)
        {
            // Reads the whole stream with a single Read into a buffer of its full length, which
            // works for the MemoryStream passed in here. The rewind returns it to the start.
            byte[] data = new byte[stream.Length];
            stream.Read(data, 0, data.Length);
            stream.Seek(0, SeekOrigin.Begin);

            // The fixed arguments 800, 600 and 80 go to the platform service unchanged; the
            // returned bytes are what gets uploaded.
            byte[] destinationImage = this._platFormService.ResizeImage(data, 800, 600, 80);

            return destinationImage;

        }


        /// <summary>
        /// Turns a stored image URL into an ImageSource. URLs containing the SIS account name are
        /// fetched through SIS_DownlowdBlob with the settings from Init, and any other URL is
        /// loaded from its address. Needs _postInfoResult set and url not null, which Init's
        /// callers ensure.
        /// </summary>
        private async Task<ImageSource> DownLoadImageAsync(string url)
        {
            if (url.Contains(_postInfoResult.AzureBlobAccount))
            {
                List<string> urls = new List<string>(); urls.Add(url);
                var sislist = await SIS_DownlowdBlob(urls, this._postInfoResult);


                if (sislist != null && sislist.Count != 0)
                {
                    // The factory builds a fresh MemoryStream over the same bytes on each call, so
                    // the image can be read more than once.
                    return ImageSource.FromStream(() =>
                    {
                        var stream = new MemoryStream(sislist[0]);
                        stream.Position = 0;
                        return stream;
                    });
                }
            }
            else
            {
                return ImageSource.FromUri(new Uri(url));
            }
            // Reached only when the SIS download returned no data. The caller still adds the item,
            // with a null Source.
            return null;
        }
    }
}
