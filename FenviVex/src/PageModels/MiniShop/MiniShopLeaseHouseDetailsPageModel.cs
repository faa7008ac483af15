/*
 * Shows the details of one leased listing from the user's mini shop and lets the user edit,
 * delete, share or preview it. Init takes the listing id and GetDetailsInfo fetches the record
 * through IMiniShopMeService, then copies it into bindable text, colour and visibility properties.
 * ReverseInit fetches the record again with the same id whenever a pushed page pops back here. The
 * commands wired in the constructor drive the edit/delete menu, a share overlay and expanding or
 * collapsing the description, and they open the edit, preview, description, community, image and
 * linked-listing pages. These handlers read the shared minishop and id_context objects, so the
 * loaded record determines what they send.
 */
using Acr.UserDialogs;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.MimShopModel;
using FenviVex.PageModels.HouseSource;
using FenviVex.PageModels.NewHouse;
using FenviVex.Services.MiniShop;
using Plugin.Contacts.Abstractions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenviVex.PageModels.MiniShop
{
    public class MiniShopLeaseHouseDetailsPageModel : FenviVex.Common.BasePageModel
    {
        private int _total;
        /// <summary>
        /// Number of banners built by the last load that had an images list. A load whose images
        /// list is null leaves this count unchanged.
        /// </summary>
        public int Total
        {
            get
            {
                return this._total;
            }
            set
            {
                // Every setter in this class uses this pattern. An equal value returns early, so
                // bindings are notified only when the stored value really differs. Strings compare
                // ordinally, commands and models use object.Equals, and colours use the default
                // comparer.
                if (this._total == value)
                    return;
                this._total = value;
                this.RaisePropertyChanged(nameof(Total));
            }
        }
        private Xamarin.Forms.Command _moreCommand;
        public Xamarin.Forms.Command MoreCommand
        {
            get
            {
                return this._moreCommand;
            }
            set
            {
                if (object.Equals((object)this._moreCommand, (object)value))
                    return;
                this._moreCommand = value;
                this.RaisePropertyChanged(nameof(MoreCommand));
            }
        }
        private Xamarin.Forms.Command _wholeCommand;
        public Xamarin.Forms.Command WholeCommand
        {
            get
            {
                return this._wholeCommand;
            }
            set
            {
                if (object.Equals((object)this._wholeCommand, (object)value))
                    return;
                this._wholeCommand = value;
                this.RaisePropertyChanged(nameof(WholeCommand));
            }
        }
        private Xamarin.Forms.Command _transparentBoxViewCommand;
        public Xamarin.Forms.Command TransparentBoxViewCommand
        {
            get
            {
                return this._transparentBoxViewCommand;
            }
            set
            {
                if (object.Equals((object)this._transparentBoxViewCommand, (object)value))
                    return;
                this._transparentBoxViewCommand = value;
                this.RaisePropertyChanged(nameof(TransparentBoxViewCommand));
            }
        }
        private bool _edit_Delete_IsVisible;
        /// <summary>
        /// Shows or hides the edit/delete menu. More sets it to true. TransparentBoxView, Whole and
        /// GoEdit clear it, and Delete clears it once the server has answered.
        /// </summary>
        public bool Edit_Delete_IsVisible
        {
            get
            {
                return this._edit_Delete_IsVisible;
            }
            set
            {
                if (this._edit_Delete_IsVisible == value)
                    return;
                this._edit_Delete_IsVisible = value;
                this.RaisePropertyChanged(nameof(Edit_Delete_IsVisible));
            }
        }
        private Xamarin.Forms.Command _goEditCommand;
        public Xamarin.Forms.Command GoEditCommand
        {
            get
            {
                return this._goEditCommand;
            }
            set
            {
                if (object.Equals((object)this._goEditCommand, (object)value))
                    return;
                this._goEditCommand = value;
                this.RaisePropertyChanged(nameof(GoEditCommand));
            }
        }
        private Xamarin.Forms.Command _deleteCommand;
        public Xamarin.Forms.Command DeleteCommand
        {
            get
            {
                return this._deleteCommand;
            }
            set
            {
                if (object.Equals((object)this._deleteCommand, (object)value))
                    return;
                this._deleteCommand = value;
                this.RaisePropertyChanged(nameof(DeleteCommand));
            }
        }
        private Xamarin.Forms.Command _returnCommand;
        public Xamarin.Forms.Command ReturnCommand
        {
            get
            {
                return this._returnCommand;
            }
            set
            {
                if (object.Equals((object)this._returnCommand, (object)value))
                    return;
                this._returnCommand = value;
                this.RaisePropertyChanged(nameof(ReturnCommand));
            }
        }
        private ConcurrentBag<FenviVex.Models.Banner> _bannerList;
        /// <summary>
        /// GetDetailsInfo builds a new bag and assigns it here instead of adding to the existing
        /// one. The setter therefore sees a new reference and notifies the view. GoLargeImagePage
        /// hands this same bag to the image browser.
        /// </summary>
        public ConcurrentBag<FenviVex.Models.Banner> BannerList
        {
            get
            {
                return this._bannerList;
            }
            set
            {
                if (object.Equals((object)this._bannerList, (object)value))
                    return;
                this._bannerList = value;
                this.RaisePropertyChanged(nameof(BannerList));
            }
        }
        private Xamarin.Forms.Command _propertyDescriptionCommand;
        public Xamarin.Forms.Command PropertyDescriptionCommand
        {
            get
            {
                return this._propertyDescriptionCommand;
            }
            set
            {
                if (object.Equals((object)this._propertyDescriptionCommand, (object)value))
                    return;
                this._propertyDescriptionCommand = value;
                this.RaisePropertyChanged(nameof(PropertyDescriptionCommand));
            }
        }
        private Xamarin.Forms.Command _communityProfileCommand;
        public Xamarin.Forms.Command CommunityProfileCommand
        {
            get
            {
                return this._communityProfileCommand;
            }
            set
            {
                if (object.Equals((object)this._communityProfileCommand, (object)value))
                    return;
                this._communityProfileCommand = value;
                this.RaisePropertyChanged(nameof(CommunityProfileCommand));
            }
        }
        private FenviVex.Services.MiniShop.IMiniShopMeService _miniShopMeService;
        /// <summary>
        /// Injected through the constructor. All server calls in this class go through it:
        /// GetDetails for loading, DeleteList for deleting, and GetIsSharBool for the share and
        /// preview permission.
        /// </summary>
        public FenviVex.Services.MiniShop.IMiniShopMeService _MiniShopMeService
        {
            get
            {
                return this._miniShopMeService;
            }
            set
            {
                if (object.Equals((object)this._miniShopMeService, (object)value))
                    return;
                this._miniShopMeService = value;
                this.RaisePropertyChanged(nameof(_MiniShopMeService));
            }
        }
        private string _titleNameText;
        public string TitleNameText
        {
            get
            {
                return this._titleNameText;
            }
            set
            {
                if (string.Equals(this._titleNameText, value, StringComparison.Ordinal))
                    return;
                this._titleNameText = value;
                this.RaisePropertyChanged(nameof(TitleNameText));
            }
        }
        private string _titleName_AreaText;
        public string TitleName_AreaText
        {
            get
            {
                return this._titleName_AreaText;
            }
            set
            {
                if (string.Equals(this._titleName_AreaText, value, StringComparison.Ordinal))
                    return;
                this._titleName_AreaText = value;
                this.RaisePropertyChanged(nameof(TitleName_AreaText));
            }
        }
        private Xamarin.Forms.Color _residentialLableColorText;
        /// <summary>
        /// The text colour and the underline colour of the property-type label always receive the
        /// same value in GetDetailsInfo. The value is chosen by the trimmed property type.
        /// </summary>
        public Xamarin.Forms.Color ResidentialLableColorText
        {
            get
            {
                return this._residentialLableColorText;
            }
            set
            {
                if (EqualityComparer<Xamarin.Forms.Color>.Default.Equals(this._residentialLableColorText, value))
                    return;
                this._residentialLableColorText = value;
                this.RaisePropertyChanged(nameof(ResidentialLableColorText));
            }
        }
        private Xamarin.Forms.Color _residentialLableLineColor;
        public Xamarin.Forms.Color ResidentialLableLineColor
        {
            get
            {
                return this._residentialLableLineColor;
            }
            set
            {
                if (EqualityComparer<Xamarin.Forms.Color>.Default.Equals(this._residentialLableLineColor, value))
                    return;
                this._residentialLableLineColor = value;
                this.RaisePropertyChanged(nameof(ResidentialLableLineColor));
            }
        }
        private string _residentialLableText;
        public string ResidentialLableText
        {
            get
            {
                return this._residentialLableText;
            }
            set
            {
                if (string.Equals(this._residentialLableText, value, StringComparison.Ordinal))
                    return;
                this._residentialLableText = value;
                this.RaisePropertyChanged(nameof(ResidentialLableText));
            }
        }
        private bool _isVisibleSubwayNearLable;
        public bool IsVisibleSubwayNearLable
        {
            get
            {
                return this._isVisibleSubwayNearLable;
            }
            set
            {
                if (this._isVisibleSubwayNearLable == value)
                    return;
                this._isVisibleSubwayNearLable = value;
                this.RaisePropertyChanged(nameof(IsVisibleSubwayNearLable));
            }
        }
        private bool _isVisibleCarportLable;
        public bool IsVisibleCarportLable
        {
            get
            {
                return this._isVisibleCarportLable;
            }
            set
            {
                if (this._isVisibleCarportLable == value)
                    return;
                this._isVisibleCarportLable = value;
                this.RaisePropertyChanged(nameof(IsVisibleCarportLable));
            }
        }
        private bool _isVisibleSchoolNearLable;
        public bool IsVisibleSchoolNearLable
        {
            get
            {
                return this._isVisibleSchoolNearLable;
            }
            set
            {
                if (this._isVisibleSchoolNearLable == value)
                    return;
                this._isVisibleSchoolNearLable = value;
                this.RaisePropertyChanged(nameof(IsVisibleSchoolNearLable));
            }
        }
        private bool _isVisibleFourthLabel;
        public bool IsVisibleFourthLabel
        {
            get
            {
                return this._isVisibleFourthLabel;
            }
            set
            {
                if (this._isVisibleFourthLabel == value)
                    return;
                this._isVisibleFourthLabel = value;
                this.RaisePropertyChanged(nameof(IsVisibleFourthLabel));
            }
        }
        private string _priceText;
        public string PriceText
        {
            get
            {
                return this._priceText;
            }
            set
            {
                if (string.Equals(this._priceText, value, StringComparison.Ordinal))
                    return;
                this._priceText = value;
                this.RaisePropertyChanged(nameof(PriceText));
            }
        }
        private string _roomText;
        public string RoomText
        {
            get
            {
                return this._roomText;
            }
            set
            {
                if (string.Equals(this._roomText, value, StringComparison.Ordinal))
                    return;
                this._roomText = value;
                this.RaisePropertyChanged(nameof(RoomText));
            }
        }
        private string _areaText;
        public string AreaText
        {
            get
            {
                return this._areaText;
            }
            set
            {
                if (string.Equals(this._areaText, value, StringComparison.Ordinal))
                    return;
                this._areaText = value;
                this.RaisePropertyChanged(nameof(AreaText));
            }
        }
        private string _propertyTypeNameText;
        public string PropertyTypeNameText
        {
            get
            {
                return this._propertyTypeNameText;
            }
            set
            {
                if (string.Equals(this._propertyTypeNameText, value, StringComparison.Ordinal))
                    return;
                this._propertyTypeNameText = value;
                this.RaisePropertyChanged(nameof(PropertyTypeNameText));
            }
        }
        private string _buildTypeNameText;
        public string BuildTypeNameText
        {
            get
            {
                return this._buildTypeNameText;
            }
            set
            {
                if (string.Equals(this._buildTypeNameText, value, StringComparison.Ordinal))
                    return;
                this._buildTypeNameText = value;
                this.RaisePropertyChanged(nameof(BuildTypeNameText));
            }
        }
        private string _towardNameText;
        public string TowardNameText
        {
            get
            {
                return this._towardNameText;
            }
            set
            {
                if (string.Equals(this._towardNameText, value, StringComparison.Ordinal))
                    return;
                this._towardNameText = value;
                this.RaisePropertyChanged(nameof(TowardNameText));
            }
        }
        private string _floorNameText;
        public string FloorNameText
        {
            get
            {
                return this._floorNameText;
            }
            set
            {
                if (string.Equals(this._floorNameText, value, StringComparison.Ordinal))
                    return;
                this._floorNameText = value;
                this.RaisePropertyChanged(nameof(FloorNameText));
            }
        }
        private string _decorateNameText;
        public string DecorateNameText
        {
            get
            {
                return this._decorateNameText;
            }
            set
            {
                if (string.Equals(this._decorateNameText, value, StringComparison.Ordinal))
                    return;
                this._decorateNameText = value;
                this.RaisePropertyChanged(nameof(DecorateNameText));
            }
        }
        private string _subwayNearLableText;
        public string SubwayNearLableText
        {
            get
            {
                return this._subwayNearLableText;
            }
            set
            {
                if (string.Equals(this._subwayNearLableText, value, StringComparison.Ordinal))
                    return;
                this._subwayNearLableText = value;
                this.RaisePropertyChanged(nameof(SubwayNearLableText));
            }
        }
        private string _carportLableText;
        public string CarportLableText
        {
            get
            {
                return this._carportLableText;
            }
            set
            {
                if (string.Equals(this._carportLableText, value, StringComparison.Ordinal))
                    return;
                this._carportLableText = value;
                this.RaisePropertyChanged(nameof(CarportLableText));
            }
        }
        private string _schoolNearLableText;
        public string SchoolNearLableText
        {
            get
            {
                return this._schoolNearLableText;
            }
            set
            {
                if (string.Equals(this._schoolNearLableText, value, StringComparison.Ordinal))
                    return;
                this._schoolNearLableText = value;
                this.RaisePropertyChanged(nameof(SchoolNearLableText));
            }
        }
        private string _fourthLabelText;
        public string FourthLabelText
        {
            get
            {
                return this._fourthLabelText;
            }
            set
            {
                if (string.Equals(this._fourthLabelText, value, StringComparison.Ordinal))
                    return;
                this._fourthLabelText = value;
                this.RaisePropertyChanged(nameof(FourthLabelText));
            }
        }
        private bool _isPrice_Room_Area_Layouts;
        /// <summary>
        /// False for the residential and villa types and true for the shop and office types. A type
        /// that matches none of the four keeps the previous value, which starts as false.
        /// </summary>
        public bool isPrice_Room_Area_Layouts
        {
            get
            {
                return this._isPrice_Room_Area_Layouts;
            }
            set
            {
                if (this._isPrice_Room_Area_Layouts == value)
                    return;
                this._isPrice_Room_Area_Layouts = value;
                this.RaisePropertyChanged(nameof(isPrice_Room_Area_Layouts));
            }
        }
        private string _decorateText;
        /// <summary>
        /// Caption for one of three detail rows. GetDetailsInfo changes the wording of all three by
        /// property type. The values for these rows go into DecorateNameText, BuildTypeNameText and
        /// TowardNameText.
        /// </summary>
        public string DecorateText
        {
            get
            {
                return this._decorateText;
            }
            set
            {
                if (string.Equals(this._decorateText, value, StringComparison.Ordinal))
                    return;
                this._decorateText = value;
                this.RaisePropertyChanged(nameof(DecorateText));
            }
        }
        private string _buildTypeText;
        public string BuildTypeText
        {
            get
            {
                return this._buildTypeText;
            }
            set
            {
                if (string.Equals(this._buildTypeText, value, StringComparison.Ordinal))
                    return;
                this._buildTypeText = value;
                this.RaisePropertyChanged(nameof(BuildTypeText));
            }
        }
        private string _towardText;
        public string TowardText
        {
            get
            {
                return this._towardText;
            }
            set
            {
                if (string.Equals(this._towardText, value, StringComparison.Ordinal))
                    return;
                this._towardText = value;
                this.RaisePropertyChanged(nameof(TowardText));
            }
        }
        private bool _isBouncedLayout;
        /// <summary>
        /// Works together with isAshesShadow to show the share overlay. Share sets both to true,
        /// and Confirm and Cancel set both to false, so the two always change together.
        /// </summary>
        public bool isBouncedLayout
        {
            get
            {
                return this._isBouncedLayout;
            }
            set
            {
                if (this._isBouncedLayout == value)
                    return;
                this._isBouncedLayout = value;
                this.RaisePropertyChanged(nameof(isBouncedLayout));
            }
        }
        private bool _isAshesShadow;
        public bool isAshesShadow
        {
            get
            {
                return this._isAshesShadow;
            }
            set
            {
                if (this._isAshesShadow == value)
                    return;
                this._isAshesShadow = value;
                this.RaisePropertyChanged(nameof(isAshesShadow));
            }
        }
        private Xamarin.Forms.Command _confirmCommand;
        public Xamarin.Forms.Command ConfirmCommand
        {
            get
            {
                return this._confirmCommand;
            }
            set
            {
                if (object.Equals((object)this._confirmCommand, (object)value))
                    return;
                this._confirmCommand = value;
                this.RaisePropertyChanged(nameof(ConfirmCommand));
            }
        }
        private Xamarin.Forms.Command _cancelCommand;
        public Xamarin.Forms.Command CancelCommand
        {
            get
            {
                return this._cancelCommand;
            }
            set
            {
                if (object.Equals((object)this._cancelCommand, (object)value))
                    return;
                this._cancelCommand = value;
                this.RaisePropertyChanged(nameof(CancelCommand));
            }
        }
        private Xamarin.Forms.Command _sImageAndLabelCommand;
        public Xamarin.Forms.Command SImageAndLabelCommand
        {
            get
            {
                return this._sImageAndLabelCommand;
            }
            set
            {
                if (object.Equals((object)this._sImageAndLabelCommand, (object)value))
                    return;
                this._sImageAndLabelCommand = value;
                this.RaisePropertyChanged(nameof(SImageAndLabelCommand));
            }
        }
        private Xamarin.Forms.Command _pImageAndLabelCommand;
        public Xamarin.Forms.Command PImageAndLabelCommand
        {
            get
            {
                return this._pImageAndLabelCommand;
            }
            set
            {
                if (object.Equals((object)this._pImageAndLabelCommand, (object)value))
                    return;
                this._pImageAndLabelCommand = value;
                this.RaisePropertyChanged(nameof(PImageAndLabelCommand));
            }
        }
        private string _propertyDescriptionContextText;
        /// <summary>
        /// Holds either the full description or its first 77 characters followed by an ellipsis.
        /// GoEdit and PropertyDescription both forward whichever form is currently on screen.
        /// </summary>
        public string PropertyDescriptionContextText
        {
            get
            {
                return this._propertyDescriptionContextText;
            }
            set
            {
                if (string.Equals(this._propertyDescriptionContextText, value, StringComparison.Ordinal))
                    return;
                this._propertyDescriptionContextText = value;
                this.RaisePropertyChanged(nameof(PropertyDescriptionContextText));
            }
        }
        private Xamarin.Forms.Command _allContextCommand;
        public Xamarin.Forms.Command AllContextCommand
        {
            get
            {
                return this._allContextCommand;
            }
            set
            {
                if (object.Equals((object)this._allContextCommand, (object)value))
                    return;
                this._allContextCommand = value;
                this.RaisePropertyChanged(nameof(AllContextCommand));
            }
        }
        private bool _paLayoutIsVisible;
        /// <summary>
        /// PALayoutIsVisible and isDescription are always set together in GetDetailsInfo. Both are
        /// true only when the loaded description is non-empty.
        /// </summary>
        public bool PALayoutIsVisible
        {
            get
            {
                return this._paLayoutIsVisible;
            }
            set
            {
                if (this._paLayoutIsVisible == value)
                    return;
                this._paLayoutIsVisible = value;
                this.RaisePropertyChanged(nameof(PALayoutIsVisible));
            }
        }
        private bool _isDescription;
        public bool isDescription
        {
            get
            {
                return this._isDescription;
            }
            set
            {
                if (this._isDescription == value)
                    return;
                this._isDescription = value;
                this.RaisePropertyChanged(nameof(isDescription));
            }
        }
        private string _allContextImageSource;
        /// <summary>
        /// Name of the expand/collapse icon. It is pullImgV.png at start and while collapsed, and
        /// PackUp.png while expanded.
        /// </summary>
        public string AllContextImageSource
        {
            get
            {
                return this._allContextImageSource;
            }
            set
            {
                if (string.Equals(this._allContextImageSource, value, StringComparison.Ordinal))
                    return;
                this._allContextImageSource = value;
                this.RaisePropertyChanged(nameof(AllContextImageSource));
            }
        }
        private bool _isAllContext;
        /// <summary>
        /// Expanded state, flipped by AllContext. GetDetailsInfo never resets it, so it survives a
        /// reload.
        /// </summary>
        public bool isAllContext
        {
            get
            {
                return this._isAllContext;
            }
            set
            {
                if (this._isAllContext == value)
                    return;
                this._isAllContext = value;
                this.RaisePropertyChanged(nameof(isAllContext));
            }
        }
        private IdContext _id_context;
        /// <summary>
        /// Shared holder for the listing id. Init sets id, and ReverseInit, Delete, Confirm and
        /// GoEdit read it. PropertyDescription and GoEdit overwrite context and is_details before
        /// they navigate.
        /// </summary>
        public IdContext id_context
        {
            get
            {
                return this._id_context;
            }
            set
            {
                if (object.Equals((object)this._id_context, (object)value))
                    return;
                this._id_context = value;
                this.RaisePropertyChanged(nameof(id_context));
            }
        }
        private MiniShopDetailsInfo _minishop;
        /// <summary>
        /// The last record returned by GetDetails. It becomes null if the service returns null, and
        /// the navigation handlers check for that before using it.
        /// </summary>
        public MiniShopDetailsInfo minishop
        {
            get
            {
                return this._minishop;
            }
            set
            {
                if (object.Equals((object)this._minishop, (object)value))
                    return;
                this._minishop = value;
                this.RaisePropertyChanged(nameof(minishop));
            }
        }
        private MiniShopLeaseDetailsInfoID _minishopid;
        /// <summary>
        /// A single instance reused by every GoEdit call and pushed to the edit page. Each call
        /// overwrites its fields rather than building a new object.
        /// </summary>
        public MiniShopLeaseDetailsInfoID minishopid
        {
            get
            {
                return this._minishopid;
            }
            set
            {
                if (object.Equals((object)this._minishopid, (object)value))
                    return;
                this._minishopid = value;
                this.RaisePropertyChanged(nameof(minishopid));
            }
        }
        private Xamarin.Forms.Command _hImageAndLabelCommand;
        public Xamarin.Forms.Command HImageAndLabelCommand
        {
            get
            {
                return this._hImageAndLabelCommand;
            }
            set
            {
                if (object.Equals((object)this._hImageAndLabelCommand, (object)value))
                    return;
                this._hImageAndLabelCommand = value;
                this.RaisePropertyChanged(nameof(HImageAndLabelCommand));
            }
        }
        private bool _isBannerDefault;
        /// <summary>
        /// After a load with an images list, isBannerDefault and isnumber are opposites. An empty
        /// list sets isBannerDefault, and at least one non-null image sets isnumber. A list holding
        /// only null entries changes neither flag.
        /// </summary>
        public bool isBannerDefault
        {
            get
            {
                return this._isBannerDefault;
            }
            set
            {
                if (this._isBannerDefault == value)
                    return;
                this._isBannerDefault = value;
                this.RaisePropertyChanged(nameof(isBannerDefault));
            }
        }
        private bool _isnumber;
        public bool isnumber
        {
            get
            {
                return this._isnumber;
            }
            set
            {
                if (this._isnumber == value)
                    return;
                this._isnumber = value;
                this.RaisePropertyChanged(nameof(isnumber));
            }
        }
        private string _currentText;
        /// <summary>
        /// Passed to the image browser by GoLargeImagePage. Nothing in this class assigns it, so
        /// its value comes only from outside the class.
        /// </summary>
        public string currentText
        {
            get
            {
                return this._currentText;
            }
            set
            {
                if (string.Equals(this._currentText, value, StringComparison.Ordinal))
                    return;
                this._currentText = value;
                this.RaisePropertyChanged(nameof(currentText));
            }
        }
        /// <summary>
        /// Wires each command to its handler and sets the starting state. minishop starts as an
        /// empty record rather than null, so the null guards in GoEdit and CommunityProfile do not
        /// block a tap made before the first load finishes. id_context and minishopid are created
        /// here because Init and GoEdit write into their fields without creating them.
        /// </summary>
        public MiniShopLeaseHouseDetailsPageModel(
          FenviVex.Services.MiniShop.IMiniShopMeService MiniShopMeService)
        {
            this._MiniShopMeService = MiniShopMeService;
            this.ReturnCommand = new Xamarin.Forms.Command((Action)(() => this.Return()));
            this.MoreCommand = new Xamarin.Forms.Command((Action)(() => this.More()));
            this.DeleteCommand = new Xamarin.Forms.Command((Action)(() => this.Delete()));
            this.WholeCommand = new Xamarin.Forms.Command((Action)(() => this.Whole()));
            this.TransparentBoxViewCommand = new Xamarin.Forms.Command((Action)(() => this.TransparentBoxView()));
            this.GoEditCommand = new Xamarin.Forms.Command((Action)(() => this.GoEdit()));
            this.Edit_Delete_IsVisible = false;
            this.BannerList = new ConcurrentBag<FenviVex.Models.Banner>();
            this.minishopid = new MiniShopLeaseDetailsInfoID();
            // Starts on the collapsed icon, which matches isAllContext being false.
            this.AllContextImageSource = "pullImgV.png";
            this.PropertyDescriptionCommand = new Xamarin.Forms.Command((Action)(() => this.PropertyDescription()));
            this.CommunityProfileCommand = new Xamarin.Forms.Command((Action)(() => this.CommunityProfile()));
            this.AllContextCommand = new Xamarin.Forms.Command((Action)(() => this.AllContext()));
            this.isAllContext = false;
            this.id_context = new IdContext();
            this.minishop = new FenviVex.Services.MiniShop.MiniShopDetailsInfo();
            this.HImageAndLabelCommand = new Xamarin.Forms.Command((Action)(() => this.GoHImageAndLabel()));
            this.SImageAndLabelCommand = new Xamarin.Forms.Command((Action)(() => this.Share()));
            this.PImageAndLabelCommand = new Xamarin.Forms.Command((Action)(() => this.Preview()));
            this.isBannerDefault = false;
            this.isnumber = false;
            this.isBouncedLayout = false;
            this.isAshesShadow = false;
            this.ConfirmCommand = new Xamarin.Forms.Command((Action)(() => this.Confirm()));
            this.CancelCommand = new Xamarin.Forms.Command((Action)(() => this.Cancel()));
        }
        /// <summary>
        /// Runs when a page pushed from here pops back. It fetches the record again with the id
        /// stored by Init, so changes made on that page are loaded. Unlike Init, it shows no busy
        /// indicator for this reload.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            this.GetDetailsInfo(this.id_context.id);
        }
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData == null)
                return;
            base.Init(initData);
            // Convert.ToInt32 accepts an int or a numeric string. A non-numeric string throws
            // FormatException, and a value with no integer conversion throws InvalidCastException.
            // Either error is raised before any loading starts.
            this.id_context.id = Convert.ToInt32(initData);
            // The indicator is shown before the async load starts. GetDetailsInfo hides it on
            // success, when the record is null, and in its catch block.
            this.ShowBusyIndicator("加载中");
            this.GetDetailsInfo(this.id_context.id);
        }
        /// <summary>
        /// Switches the description between its full and collapsed forms. A null description, or
        /// one shorter than 77 characters, is never collapsed, so a tap on it does nothing.
        /// </summary>
        public void AllContext()
        {
            if (this.minishop == null || this.minishop.description == null || this.minishop.description.Length < 77)
                return;
            // The condition assigns first: isAllContext is flipped, and the branch follows the new
            // value. Example with a 100-character description and isAllContext false: the first
            // tap makes it true and shows the full text with the PackUp icon. The second tap makes
            // it false and shows characters 0 to 76 plus an ellipsis, 80 characters in all.
            if (this.isAllContext = !this.isAllContext)
            {
                this.isAllContext = true;
                this.PropertyDescriptionContextText = this.minishop.description;
                this.AllContextImageSource = "PackUp.png";
            }
            else
            {
                this.isAllContext = false;
                // Substring(0, 77) cannot throw here, because the guard at the top already
                // returned for a null description or one shorter than 77 characters.
                this.PropertyDescriptionContextText = this.minishop.description.Substring(0, 77) + "...";
                this.AllContextImageSource = "pullImgV.png";
            }
        }
        /// <summary>
        /// This is async void, so callers cannot await it: Init and ReverseInit return before the
        /// data arrives. Every failure after the network check is caught below, so none reaches the
        /// caller's synchronization context. The busy indicator is hidden on every path.
        /// </summary>
        public async void GetDetailsInfo(int id)
        {
            try
            {
                // When CheckNetWork reports false, the method returns before the service call, and
                // every bound property keeps its current value.
                if (!await this.CheckNetWork(true))
                    return;
                // The awaited result replaces minishop even when it is null. In that case the else
                // branch only hides the indicator, and the other properties keep their earlier
                // values.
                this.minishop = await this._MiniShopMeService.GetDetails(id);
                // The bag is filled locally and then assigned to BannerList in one step, so the
                // bound view never sees a half-built list.
                ConcurrentBag<FenviVex.Models.Banner> banners = new ConcurrentBag<FenviVex.Models.Banner>();
                if (this.minishop != null)
                {
                    // Each Trim call here throws on a null propertyType. The empty catch then
                    // skips the rest of the caption block, leaving the captions and
                    // isPrice_Room_Area_Layouts unchanged. The four checks are separate ifs, so a
                    // type that matches none of them also leaves everything as before.
                    try
                    {
                        if (this.minishop.propertyType.Trim() == "住宅")
                        {
                            this.isPrice_Room_Area_Layouts = false;
                            this.BuildTypeText = "建筑类型:";
                            this.TowardText = "朝向:";
                            this.DecorateText = "装修:";
                        }
                        if (this.minishop.propertyType.Trim() == "别墅")
                        {
                            this.isPrice_Room_Area_Layouts = false;
                            this.BuildTypeText = "建筑类型:";
                            this.TowardText = "朝向:";
                            this.DecorateText = "装修:";
                        }
                        if (this.minishop.propertyType.Trim() == "商铺")
                        {
                            this.isPrice_Room_Area_Layouts = true;
                            this.BuildTypeText = "行业:";
                            this.TowardText = "位置:";
                            this.DecorateText = "现状:";
                        }
                        if (this.minishop.propertyType.Trim() == "写字楼")
                        {
                            this.isPrice_Room_Area_Layouts = true;
                            this.BuildTypeText = "类型:";
                            this.TowardText = "空调:";
                            this.DecorateText = "现状:";
                        }
                    }
                    catch
                    {
                    }
                    // A null images list skips the whole banner block, so BannerList, Total and
                    // both banner flags keep their earlier values.
                    if (this.minishop.images != null)
                    {
                        if (this.minishop.images.Count > 0)
                        {
                            // Walks the list from last to first and skips null entries. new Uri
                            // throws for a null or relative imageUrl. That jumps to the outer
                            // catch, which hides the indicator and abandons the rest of the load.
                            for (int index = this.minishop.images.Count - 1; index >= 0; --index)
                            {
                                if (this.minishop.images[index] != null)
                                {
                                    this.isBannerDefault = false;
                                    this.isnumber = true;
                                    FenviVex.Models.Banner banner = new FenviVex.Models.Banner()
                                    {
                                        ImageUrl = new Uri(this.minishop.images[index].imageUrl),
                                        Type = this.minishop.images[index].type,
                                        Id = this.minishop.images[index].id.ToString()
                                    };
                                    // Every banner gets a command that calls GoLargeImagePage.
                                    // That method ignores the tapped banner passed in and opens
                                    // the browser with the whole list.
                                    banner.BrowserCommand = new Xamarin.Forms.Command((Action<object>)(obj => this.GoLargeImagePage(obj)));
                                    banners.Add(banner);
                                }
                            }
                        }
                        else
                        {
                            this.isBannerDefault = true;
                            this.isnumber = false;
                        }
                        this.BannerList = banners;
                        // Example: three image entries, one of them null, produce a bag of two
                        // banners, so Total becomes 2.
                        if (this.BannerList != null)
                            this.Total = this.BannerList.Count;
                    }
                    // A null or empty title falls back to the listing name.
                    if (this.minishop.title != null && this.minishop.title != "")
                        this.TitleNameText = this.minishop.title;
                    else
                        this.TitleNameText = this.minishop.name;
                    // Null parts become empty strings in this concatenation. Example: name "X" and
                    // businessCircle "Y" give "X-[Y]", and a null businessCircle gives "X-[]".
                    this.TitleName_AreaText = this.minishop.name + "-[" + this.minishop.businessCircle + "]";
                    try
                    {
                        // These colour checks use the same trimmed comparisons as the caption
                        // block, plus an empty type that shares the residential green. A null
                        // propertyType throws on the first Trim, and the catch falls back to the
                        // blue also used for offices. A type that matches none keeps the previous
                        // colours.
                        if (this.minishop.propertyType.Trim() == "")
                        {
                            this.ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#16d998");
                            this.ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#16d998");
                        }
                        if (this.minishop.propertyType.Trim() == "住宅")
                        {
                            this.ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#16d998");
                            this.ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#16d998");
                        }
                        if (this.minishop.propertyType.Trim() == "商铺")
                        {
                            this.ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#ffa509");
                            this.ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#ffa509");
                        }
                        if (this.minishop.propertyType.Trim() == "写字楼")
                        {
                            this.ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#58c1fc");
                            this.ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#58c1fc");
                        }
                        if (this.minishop.propertyType.Trim() == "别墅")
                        {
                            this.ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#9f7be7");
                            this.ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#9f7be7");
                        }
                    }
                    catch (Exception)
                    {
                        this.ResidentialLableLineColor = Xamarin.Forms.Color.FromHex("#58c1fc");
                        this.ResidentialLableColorText = Xamarin.Forms.Color.FromHex("#58c1fc");
                    }
                    // The label shows the untrimmed type, including a null one. The caption and
                    // colour checks above compare the trimmed value.
                    this.ResidentialLableText = this.minishop.propertyType;
                    double totalPrice = this.minishop.totalPrice;
                    // double.ToString uses the current culture and drops trailing zeros. Example:
                    // totalPrice 3500 gives "3500" followed by the monthly suffix.
                    this.PriceText = this.minishop.totalPrice.ToString() + "元/月";
                    this.RoomText = this.minishop.roomType;
                    double totalArea = this.minishop.totalArea;
                    // Uses the same culture-dependent double formatting as the price. Example:
                    // totalArea 85.5 gives "85.5m²" in a culture that uses a dot as the decimal
                    // separator.
                    this.AreaText = this.minishop.totalArea.ToString() + "m²";
                    double unitPrice = this.minishop.unitPrice;
                    // A null or empty value becomes "--" in these three rows. TowardNameText and
                    // FloorNameText take the raw value, including null.
                    this.PropertyTypeNameText = string.IsNullOrEmpty(this.minishop.propertyType) ? "--" : this.minishop.propertyType;
                    this.DecorateNameText = string.IsNullOrEmpty(this.minishop.decorationType) ? "--" : this.minishop.decorationType;
                    this.BuildTypeNameText = string.IsNullOrEmpty(this.minishop.architectType) ? "--" : this.minishop.architectType;
                    this.TowardNameText = this.minishop.toward;
                    this.FloorNameText = this.minishop.floor;
                    if (this.minishop.tags != null)
                    {
                        // Only the first four tags are ever shown; extra tags are ignored. An
                        // empty string hides its label. Every label is hidden first, so an empty
                        // list leaves them all hidden, and with one to three tags the fourth
                        // label stays hidden.
                        this.IsVisibleSubwayNearLable = false;
                        this.IsVisibleCarportLable = false;
                        this.IsVisibleSchoolNearLable = false;
                        this.IsVisibleFourthLabel = false;
                        // Each tag count has its own block, and each tag is compared only with the
                        // empty string, so a null tag counts as non-empty and its label is shown.
                        // A hidden label keeps whatever text it had before, because only visible
                        // labels get new text.
                        if (this.minishop.tags.Count == 1)
                        {
                            this.IsVisibleSubwayNearLable = this.minishop.tags[0] != "";
                            this.SubwayNearLableText = this.minishop.tags[0];
                            this.IsVisibleCarportLable = false;
                            this.IsVisibleSchoolNearLable = false;
                        }
                        if (this.minishop.tags.Count == 2)
                        {
                            if (this.minishop.tags[0] != "")
                            {
                                this.IsVisibleSubwayNearLable = true;
                                this.SubwayNearLableText = this.minishop.tags[0];
                            }
                            else
                                this.IsVisibleSubwayNearLable = false;
                            if (this.minishop.tags[1] != "")
                            {
                                this.IsVisibleCarportLable = true;
                                this.CarportLableText = this.minishop.tags[1];
                            }
                            else
                                this.IsVisibleCarportLable = false;
                            this.IsVisibleSchoolNearLable = false;
                        }
                        if (this.minishop.tags.Count == 3)
                        {
                            if (this.minishop.tags[0] != "")
                            {
                                this.IsVisibleSubwayNearLable = true;
                                this.SubwayNearLableText = this.minishop.tags[0];
                            }
                            else
                                this.IsVisibleSubwayNearLable = false;
                            if (this.minishop.tags[1] != "")
                            {
                                this.IsVisibleCarportLable = true;
                                this.CarportLableText = this.minishop.tags[1];
                            }
                            else
                                this.IsVisibleCarportLable = false;
                            if (this.minishop.tags[2] != "")
                            {
                                this.IsVisibleSchoolNearLable = true;
                                this.SchoolNearLableText = this.minishop.tags[2];
                            }
                            else
                                this.IsVisibleSchoolNearLable = false;
                        }
                        // Example: tags "a", "", "b", "c", "d" show "a" in the first label, hide
                        // the second, show "b" and "c" in the third and fourth, and drop "d".
                        if (this.minishop.tags.Count == 4 || this.minishop.tags.Count > 4)
                        {
                            if (this.minishop.tags[0] != "")
                            {
                                this.IsVisibleSubwayNearLable = true;
                                this.SubwayNearLableText = this.minishop.tags[0];
                            }
                            else
                                this.IsVisibleSubwayNearLable = false;
                            if (this.minishop.tags[1] != "")
                            {
                                this.IsVisibleCarportLable = true;
                                this.CarportLableText = this.minishop.tags[1];
                            }
                            else
                                this.IsVisibleCarportLable = false;
                            if (this.minishop.tags[2] != "")
                            {
                                this.IsVisibleSchoolNearLable = true;
                                this.SchoolNearLableText = this.minishop.tags[2];
                            }
                            else
                                this.IsVisibleSchoolNearLable = false;
                            if (this.minishop.tags[3] != "")
                            {
                                this.IsVisibleFourthLabel = true;
                                this.FourthLabelText = this.minishop.tags[3];
                            }
                            else
                                this.IsVisibleFourthLabel = false;
                        }
                    }
                    else
                    {
                        // A null tags list hides all four labels, the same result as an empty
                        // list.
                        this.IsVisibleSubwayNearLable = false;
                        this.IsVisibleCarportLable = false;
                        this.IsVisibleSchoolNearLable = false;
                        this.IsVisibleFourthLabel = false;
                    }
                    // Loading always shows the full description, whatever isAllContext holds.
                    // isAllContext and AllContextImageSource are not touched here, so the icon
                    // keeps the state left by the last AllContext tap.
                    if (this.minishop.description != null && this.minishop.description != "")
                    {
                        this.PALayoutIsVisible = true;
                        this.isDescription = true;
                        this.PropertyDescriptionContextText = this.minishop.description;
                    }
                    else
                    {
                        this.PropertyDescriptionContextText = "";
                        this.PALayoutIsVisible = false;
                        this.isDescription = false;
                    }
                    this.HideBusyIndicator();
                }
                else
                    this.HideBusyIndicator();
            }
            catch
            {
                // Any exception from the service call or from copying the record lands here, and
                // the load stops part way. Properties assigned before the failure keep their new
                // values.
                this.HideBusyIndicator();
            }
        }
        /// <summary>
        /// Opens the listing linked through sourceId on the lease detail page. It returns without
        /// navigating when no record is loaded or sourceId is null or empty.
        /// </summary>
        public void GoHImageAndLabel()
        {
            if (this.minishop == null || string.IsNullOrEmpty(this.minishop.sourceId))
                return;
            FenviVex.Models.HouseSourceModel.SecondHandHouse secondHandHouse = new FenviVex.Models.HouseSourceModel.SecondHandHouse();
            // int.Parse throws FormatException for a non-numeric sourceId and OverflowException
            // for a value outside the int range. Nothing in this method catches either exception.
            secondHandHouse.RealtyID = int.Parse(this.minishop.sourceId);
            // This is an exact, untrimmed match, unlike the trimmed comparisons in GetDetailsInfo.
            // A type with a leading space gets captions there but no code here. Residential and
            // villa share one code, and a type matching no case leaves RealtyType unset by this
            // method.
            switch (this.minishop.propertyType)
            {
                case "住宅":
                    secondHandHouse.RealtyType = 1201;
                    break;
                case "别墅":
                    secondHandHouse.RealtyType = 1201;
                    break;
                case "商铺":
                    secondHandHouse.RealtyType = 1202;
                    break;
                case "写字楼":
                    secondHandHouse.RealtyType = 1203;
                    break;
            }
            HouseDetailInput initData = new HouseDetailInput();
            initData.HasDetail = false;
            // The detail input carries only the id and type set above, with HasDetail false.
            initData.SimpleDetail = secondHandHouse;
            this.CoreMethods.PushPageModel<LeaseHouseDetailPageModel>((object)initData, false, true);
        }
        /// <summary>
        /// Asks for confirmation before calling DeleteList. A failed network check or a declined
        /// dialog returns before the server is contacted and leaves the menu as it is.
        /// </summary>
        public async void Delete()
        {
            if (!await this.CheckNetWork(true))
                return;
            // The confirmation dialog comes after the network check, so it never appears when
            // CheckNetWork reports false.
            bool flag = await this.CoreMethods.DisplayAlert("", "确定删除这条数据？", "确定", "取消");
            if (!flag)
                return;
            // The page pops after a successful call, with the same return Index as Return; a
            // refused one shows the server's message and stays. The analytics event is keyed by
            // the listing id.
            FenviVex.Services.MiniShop.IsSuccessfulDelete isSuccessfulDelete = await this._MiniShopMeService.DeleteList(new int?(this.id_context.id));
            // The menu closes once the server answers, whether or not the delete succeeded.
            this.Edit_Delete_IsVisible = false;
            if (!isSuccessfulDelete.isSuccessfulDelete)
            {
                await this.CoreMethods.DisplayAlert("", isSuccessfulDelete.ErrorMessage, "确定");
                return;
            }
            MiniShopReturn miniShopReturn = new MiniShopReturn();
            miniShopReturn.Index = 3;
            Dictionary<string, string> dictionary = new Dictionary<string, string>
    {
      {
        "房源编号ID",
        this.id_context.id.ToString()
      }
    };
            UmengAnalytics.TrackEvent("我的微店-列表页删除", dictionary);
            await this.CoreMethods.PopPageModel((object)miniShopReturn, false, true);
        }
        /// <summary>
        /// Pops this page without a network check or confirmation. The MiniShopReturn passed here
        /// is the data the page below receives.
        /// </summary>
        public void Return()
        {
            MiniShopReturn miniShopReturn = new MiniShopReturn();
            miniShopReturn.Index = 3;
            this.CoreMethods.PopPageModel((object)miniShopReturn, false, true);
        }
        /// <summary>
        /// Opens the share overlay only when all three hold: the network check passes,
        /// GetIsSharBool returns an object with IsShareBool true, and a record is loaded. Without
        /// permission it shows a toast, and a null permission result does nothing.
        /// </summary>
        public async void Share()
        {
            if (!await this.CheckNetWork(true))
                return;
            FenviVex.Services.MiniShop.ShareBool shareBool;
            shareBool = await this._MiniShopMeService.GetIsSharBool();
            if (shareBool != null)
            {
                if (shareBool.IsShareBool)
                {
                    if (this.minishop != null)
                    {
                        this.isAshesShadow = true;
                        this.isBouncedLayout = true;
                    } 
                }
                else
                    this.ShowToactIndicator("您没有分享权限!");
            }
        }
        /// <summary>
        /// Closes the overlay and records the share analytics event keyed by the listing id. It
        /// asks for permission again but checks only that the result is non-null, not IsShareBool.
        /// A null result or a missing record leaves the overlay open.
        /// </summary>
        private async void Confirm()
        {
            if (!await this.CheckNetWork(true))
                return;
            FenviVex.Services.MiniShop.ShareBool shareBool;
            shareBool = await this._MiniShopMeService.GetIsSharBool();
            if (shareBool != null && this.minishop != null)
            {
                this.isAshesShadow = false;
                this.isBouncedLayout = false;
                Dictionary<string, string> dictionary = new Dictionary<string, string>()
        {
          {
            "房源编号ID",
            this.id_context.id.ToString()
          }
        };
                UmengAnalytics.TrackEvent("我的微店-详情页分享按钮", dictionary);
            }
        }
        /// <summary>
        /// Closes the overlay without contacting the server or recording an analytics event.
        /// </summary>
        private void Cancel()
        {
            this.isAshesShadow = false;
            this.isBouncedLayout = false;
        }
        /// <summary>
        /// Pushes the preview page with the whole loaded record, but only when share permission is
        /// granted and sharableUrl is non-null. Without permission it shows a toast. A null
        /// permission result or a missing URL returns without any message.
        /// </summary>
        public async void Preview()
        {
            if (!await this.CheckNetWork(true))
                return;
            FenviVex.Services.MiniShop.ShareBool shareBool;
            shareBool = await this._MiniShopMeService.GetIsSharBool();
            if (shareBool == null)
                return;
            if (shareBool.IsShareBool)
            {
                if (this.minishop == null || this.minishop.sharableUrl == null)
                    return;
                await this.CoreMethods.PushPageModel<MiniShopDetailsPreviewPageModel>((object)this.minishop, false, true);
            }
            else
                await this.ShowToactIndicator("您没有预览权限!");
        }
        /// <summary>
        /// More opens the edit/delete menu, and TransparentBoxView and Whole both close it.
        /// </summary>
        public void More() => this.Edit_Delete_IsVisible = true;
        public void TransparentBoxView() => this.Edit_Delete_IsVisible = false;
        public void Whole() => this.Edit_Delete_IsVisible = false;
        /// <summary>
        /// Copies the loaded record, its id and its type into minishopid and opens the edit page.
        /// is_details is set false here and true in PropertyDescription, so the shared id_context
        /// shows which of the two navigations ran last.
        /// </summary>
        public void GoEdit()
        {
            if (this.minishop == null)
                return;
            this.id_context.is_details = false;
            this.minishopid.minishopdetails = this.minishop;
            this.minishopid.id = this.id_context.id;
            // minishopdetails was just set to the same object as minishop, so this also overwrites
            // minishop.description with the text on screen, unless that text is the collapsed form.
            if (this.minishop.description == null || this.minishop.description.Length < 77 || this.PropertyDescriptionContextText != this.minishop.description.Substring(0, 77) + "...")
                this.minishopid.minishopdetails.description = this.PropertyDescriptionContextText;
            // Joins the raw property type with a fixed suffix. A null type yields only the suffix,
            // starting with its leading space.
            this.minishopid._logo = this.minishop.propertyType + " —— 流通";
            this.minishopid.propertyType = this.minishop.propertyType;
            Dictionary<string, string> dictionary = new Dictionary<string, string>()
    {
      {
        "房源编号ID",
        this.minishopid.id.ToString()
      }
    };
            UmengAnalytics.TrackEvent("我的微店-详情页编辑", dictionary);
            // PushPageModel is not awaited, so the menu is hidden as soon as navigation starts.
            this.CoreMethods.PushPageModel<MiniShopEditLeaseHousePageModel>((object)this.minishopid, false, true);
            this.Edit_Delete_IsVisible = false;
        }
        /// <summary>
        /// Sends the description text currently on screen to the description page. When the text is
        /// collapsed, that is the 77-character prefix plus an ellipsis, not the full description.
        /// This handler reads no minishop field.
        /// </summary>
        public void PropertyDescription()
        {
            this.id_context.context = this.PropertyDescriptionContextText;
            this.id_context.is_details = true;
            this.CoreMethods.PushPageModel<HousingDescribePageModel>((object)this.id_context, false, true);
        }
        /// <summary>
        /// Passes the whole loaded record to the community page. After a load that returned null,
        /// it does nothing.
        /// </summary>
        public void CommunityProfile()
        {
            if (this.minishop == null)
                return;
            this.CoreMethods.PushPageModel<CommunityProfilePageModel>((object)this.minishop, false, true);
        }
        /// <summary>
        /// The tapped banner passed in as obj is never read. The browser receives the full bag,
        /// IsNew set to false, and whatever currentText held at the time of the tap.
        /// </summary>
        private void GoLargeImagePage(object obj)
        {
            FenviVex.Models.LargeImage largeImage = new FenviVex.Models.LargeImage();
            largeImage.BannerList = this.BannerList;
            largeImage.IsNew = false;
            largeImage.currentText = this.currentText;
            this.CoreMethods.PushPageModel<PhonoBrowserPageModel>((object)largeImage, false, true);
        }
    }
}
