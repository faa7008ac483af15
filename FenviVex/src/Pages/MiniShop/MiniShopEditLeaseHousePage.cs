/*
 * Builds, entirely in code, a scrollable form that shows a rental listing's details, lets the user
 * open title and description editors through tap commands, holds three image controls and ends in
 * a save bar. The constructor calls InitCtrls, which creates each control and binds its text,
 * visibility or tap command by name to the page model used as BindingContext. It then calls
 * SetLayouts, which groups the controls into blocks inside a scroll view and pins a fixed top bar,
 * the scroll view and a fixed save bar in a RelativeLayout. Each control is stored in a property
 * whose setter raises a change notification only when the instance changes. All three image
 * controls built in GetHouseAndRoomTypeImgV call noteMe, which updates their count labels and
 * hands their selected images to the page model.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;

using FenviVex.Common;
using FenviVex.PageModels.MiniShop;
using FreshMvvm;
using FenviVex.Services;

namespace FenviVex.Pages.MiniShop
{
	/// <summary>
	/// Page for editing a rental listing, built entirely in code. Values come from
	/// MiniShopEditLeaseHousePageModel through string-named bindings and commands. The page itself
	/// pushes only the selected photo lists back, in noteMe.
	/// </summary>
	public class MiniShopEditLeaseHousePage :BaseContentPage
    {
        /// <summary>
        /// Back-arrow image placed first in NavigationBar. Its tap recognizer, added in InitCtrls,
        /// forwards taps to the page model's ReturnCommand, so the image holds no navigation logic
        /// of its own.
        /// </summary>
        Image _return;
        public Image Return
        {
            get { return _return; }
            set
            {
                // Assigning the same instance again is ignored and raises no change notification.
                // Every control property below follows this pattern.
                if (Equals(_return, value))
                    return;

                _return = value;
                // The call passes no argument and relies on the caller-member-name default of
                // OnPropertyChanged, so the event names Return. Every setter in this class uses
                // the same call, so renaming a property also renames the change it reports.
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Because this property is named Title, it hides the string Title inherited from Page, and
        /// inside this class Title means this label. The label sits in the custom bar, and its text
        /// is a fixed literal rather than a binding.
        /// </summary>
        Label _title;
        public Label Title
        {
            get { return _title; }
            set
            {
                if (Equals(_title, value))
                    return;

                _title = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Last child of NavigationBar, created in InitCtrls with Start options, so it takes only
        /// the width its own text needs.
        /// </summary>
        Label _save;
        public Label Save
        {
            get { return _save; }
            set
            {
                if (Equals(_save, value))
                    return;

                _save = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Horizontal bar holding the back arrow, title and save label. It is a child of rootRel,
        /// outside the scroll view, and rootRel fixes its laid-out height at 64 whatever its own
        /// height request says.
        /// </summary>
        StackLayout _navigationBar;
        public StackLayout NavigationBar
        {
            get { return _navigationBar; }
            set
            {
                if (Equals(_navigationBar, value))
                    return;

                _navigationBar = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unbound caption that opens the first row of FirstBlock and keeps its literal text.
        /// </summary>
        Label _housesLabel;
        public Label HousesLabel
        {
            get { return _housesLabel; }
            set
            {
                if (Equals(_housesLabel, value))
                    return;

                _housesLabel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Value label of the first row, bound to HousesLabelNameText. Its WidthRequest is derived
        /// from ScreenWidth: on a main page 375 wide it asks for 265, and longer text is cut with
        /// an ellipsis at the tail.
        /// </summary>
        Label _housesLabelName;
        public Label HousesLabelName
        {
            get { return _housesLabelName; }
            set
            {
                if (Equals(_housesLabelName, value))
                    return;

                _housesLabelName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// First row of FirstBlock, caption then name, 32 apart. It has a white background and the
        /// 45 height request that every form row uses.
        /// </summary>
        StackLayout _housesLayout;
        public StackLayout HousesLayout
        {
            get { return _housesLayout; }
            set
            {
                if (Equals(_housesLayout, value))
                    return;

                _housesLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Single-line summary shown alone in the second row of FirstBlock. It is bound to
        /// Residential_BuyingSellingText and drawn at 11 points, smaller than the 14 used by the
        /// other rows.
        /// </summary>
        Label _residential_BuyingSelling;
        public Label Residential_BuyingSelling
        {
            get { return _residential_BuyingSelling; }
            set
            {
                if (Equals(_residential_BuyingSelling, value))
                    return;

                _residential_BuyingSelling = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Vertical stack holding only the summary label. The label fills it in both directions and
        /// centres its text, so the text sits in the middle of the 45-high row.
        /// </summary>
        StackLayout _residential_BuyingSellingLayout;
        public StackLayout Residential_BuyingSellingLayout
        {
            get { return _residential_BuyingSellingLayout; }
            set
            {
                if (Equals(_residential_BuyingSellingLayout, value))
                    return;

                _residential_BuyingSellingLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Caption of the decoration row. The row's wrapper, not this label, carries the
        /// isDecoratesLayout visibility binding.
        /// </summary>
        Label _decorate;
        public Label Decorate
        {
            get { return _decorate; }
            set
            {
                if (Equals(_decorate, value))
                    return;

                _decorate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Right-aligned value of the decoration row, bound to DecorateNameText.
        /// </summary>
        Label _decorateName;
        public Label DecorateName
        {
            get { return _decorateName; }
            set
            {
                if (Equals(_decorateName, value))
                    return;

                _decorateName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Horizontal row holding Decorate and DecorateName as two equal expanding halves.
        /// </summary>
        StackLayout _decorateLayout;
        public StackLayout DecorateLayout
        {
            get { return _decorateLayout; }
            set
            {
                if (Equals(_decorateLayout, value))
                    return;

                _decorateLayout = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Caption of the orientation row, bound to TowardText, so the page model can replace the
        /// literal.
        /// </summary>
        Label _toward;
        public Label Toward
        {
            get { return _toward; }
            set
            {
                if (Equals(_toward, value))
                    return;

                _toward = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Right-aligned value of the orientation row, bound to TowardNameText.
        /// </summary>
        Label _towardName;
        public Label TowardName
        {
            get { return _towardName; }
            set
            {
                if (Equals(_towardName, value))
                    return;

                _towardName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fourth row of FirstBlock, whose wrapper is shown or hidden through isTowardsLayout.
        /// </summary>
        StackLayout _towardLayout;
        public StackLayout TowardLayout
        {
            get { return _towardLayout; }
            set
            {
                if (Equals(_towardLayout, value))
                    return;

                _towardLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unbound caption opening the area row of SecondBlock.
        /// </summary>
        Label _area;
        public Label Area
        {
            get { return _area; }
            set
            {
                if (Equals(_area, value))
                    return;

                _area = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Bound value of the area row. With Start options its width follows its text, so the unit
        /// after it moves with the value's length.
        /// </summary>
        Label _areaNumber;
        public Label AreaNumber
        {
            get { return _areaNumber; }
            set
            {
                if (Equals(_areaNumber, value))
                    return;

                _areaNumber = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fixed unit text, kept apart from AreaNumber by its own 32 margin on top of the row's
        /// spacing.
        /// </summary>
        Label _areaUnit;
        public Label AreaUnit
        {
            get { return _areaUnit; }
            set
            {
                if (Equals(_areaUnit, value))
                    return;

                _areaUnit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Area row, added directly to SecondBlock and followed by its own hairline.
        /// </summary>
        StackLayout _areaLayout;
        public StackLayout AreaLayout
        {
            get { return _areaLayout; }
            set
            {
                if (Equals(_areaLayout, value))
                    return;

                _areaLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unbound caption of the price row.
        /// </summary>
        Label _price;
        public Label Price
        {
            get { return _price; }
            set
            {
                if (Equals(_price, value))
                    return;

                _price = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Bound price value, shown exactly as PriceNumberText supplies it; no number formatting is
        /// applied on this page.
        /// </summary>
        Label _priceNumber;
        public Label PriceNumber
        {
            get { return _priceNumber; }
            set
            {
                if (Equals(_priceNumber, value))
                    return;

                _priceNumber = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fixed unit text after the price, given the same 32 margin as AreaUnit, so the offset
        /// from value to unit matches the area row.
        /// </summary>
        Label _priceUnit;

        public Label PriceUnit
        {
            get { return _priceUnit; }
            set
            {
                if (Equals(_priceUnit, value))
                    return;

                _priceUnit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Price row, laid out like the area row: caption, value and unit in a white strip with 32
        /// spacing.
        /// </summary>
        StackLayout _priceLayout;
        public StackLayout PriceLayout
        {
            get { return _priceLayout; }
            set
            {
                if (Equals(_priceLayout, value))
                    return;

                _priceLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unbound caption of the layout row that lists the three DoorModel parts.
        /// </summary>
        Label _doorModel;
        public Label DoorModel
        {
            get { return _doorModel; }
            set
            {
                if (Equals(_doorModel, value))
                    return;

                _doorModel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// First bound part of the DoorModel row, fed by DoorModelRoomText.
        /// </summary>
        Label _doorModelRoom;
        public Label DoorModelRoom
        {
            get { return _doorModelRoom; }
            set
            {
                if (Equals(_doorModelRoom, value))
                    return;

                _doorModelRoom = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Second bound part, fed by DoorModelHallText and placed 32 after the first.
        /// </summary>
        Label _doorModelHall;
        public Label DoorModelHall
        {
            get { return _doorModelHall; }
            set
            {
                if (Equals(_doorModelHall, value))
                    return;

                _doorModelHall = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Third bound part, fed by DoorModelWhoText.
        /// </summary>
        Label _doorModelWho;
        public Label DoorModelWho
        {
            get { return _doorModelWho; }
            set
            {
                if (Equals(_doorModelWho, value))
                    return;

                _doorModelWho = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Row of the caption and three parts. Unlike the first-block rows, its visibility binding
        /// sits on the row itself rather than on a wrapper.
        /// </summary>
        StackLayout _doorModelLayout;

        public StackLayout DoorModelLayout
        {
            get { return _doorModelLayout; }
            set
            {
                if (Equals(_doorModelLayout, value))
                    return;

                _doorModelLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Caption of the state row in ThirdBlock; like every third-block caption it is unbound.
        /// </summary>
        Label _state;
        public Label State
        {
            get { return _state; }
            set
            {
                if (Equals(_state, value))
                    return;

                _state = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Right-aligned value of the state row, bound to StateNameText.
        /// </summary>
        Label _stateName;
        public Label StateName
        {
            get { return _stateName; }
            set
            {
                if (Equals(_stateName, value))
                    return;

                _stateName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// State row, always shown because its wrapper has no visibility binding.
        /// </summary>
        StackLayout _stateLayout;
        public StackLayout StateLayout
        {
            get { return _stateLayout; }
            set
            {
                if (Equals(_stateLayout, value))
                    return;

                _stateLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Caption of the type row.
        /// </summary>
        Label _typeLabel;
        public Label TypeLabel
        {
            get { return _typeLabel; }
            set
            {
                if (Equals(_typeLabel, value))
                    return;

                _typeLabel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Right-aligned value of the type row, bound to TypeLabelNameText.
        /// </summary>
        Label _typeLabelName;
        public Label TypeLabelName
        {
            get { return _typeLabelName; }
            set
            {
                if (Equals(_typeLabelName, value))
                    return;

                _typeLabelName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Type row, whose wrapper is toggled by isTypeLayout.
        /// </summary>
        StackLayout _typeLayout;
        public StackLayout TypeLayout
        {
            get { return _typeLayout; }
            set
            {
                if (Equals(_typeLayout, value))
                    return;

                _typeLayout = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Caption of the status row.
        /// </summary>
        Label _statusQuo;
        public Label StatusQuo
        {
            get { return _statusQuo; }
            set
            {
                if (Equals(_statusQuo, value))
                    return;

                _statusQuo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Right-aligned value of the status row, bound to StatusQuoNameText.
        /// </summary>
        Label _statusQuoName;
        public Label StatusQuoName
        {
            get { return _statusQuoName; }
            set
            {
                if (Equals(_statusQuoName, value))
                    return;

                _statusQuoName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Status row, whose wrapper is toggled by isStatusQuoLayout.
        /// </summary>
        StackLayout _statusQuoLayout;
        public StackLayout StatusQuoLayout
        {
            get { return _statusQuoLayout; }
            set
            {
                if (Equals(_statusQuoLayout, value))
                    return;

                _statusQuoLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Caption of the source row. The name belongs to this page, so it does not clash with
        /// Image.Source inside the Image initializers, where Source refers to the image's own
        /// property.
        /// </summary>
        Label _source;
        public Label Source
        {
            get { return _source; }
            set
            {
                if (Equals(_source, value))
                    return;

                _source = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Right-aligned value of the source row, bound to SourceNameText.
        /// </summary>
        Label _sourceName;
        public Label SourceName
        {
            get { return _sourceName; }
            set
            {
                if (Equals(_sourceName, value))
                    return;

                _sourceName = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Source row, always shown because its wrapper has no visibility binding.
        /// </summary>
        StackLayout _sourceLayout;

        public StackLayout SourceLayout
        {
            get { return _sourceLayout; }
            set
            {
                if (Equals(_sourceLayout, value))
                    return;

                _sourceLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Caption of the entrust row, the last row of ThirdBlock.
        /// </summary>
        Label _entrust;
        public Label Entrust
        {
            get { return _entrust; }
            set
            {
                if (Equals(_entrust, value))
                    return;

                _entrust = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Right-aligned value of the entrust row, bound to EntrustNameText.
        /// </summary>
        Label _entrustName;
        public Label EntrustName
        {
            get { return _entrustName; }
            set
            {
                if (Equals(_entrustName, value))
                    return;

                _entrustName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Entrust row, always shown because its wrapper has no visibility binding.
        /// </summary>
        StackLayout _entrustLayout;
        public StackLayout EntrustLayout
        {
            get { return _entrustLayout; }
            set
            {
                if (Equals(_entrustLayout, value))
                    return;

                _entrustLayout = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Caption of the title row in FourthBlock; tapping it runs EditTitleCommand.
        /// </summary>
        Label _editTitle;
        public Label EditTitle
        {
            get { return _editTitle; }
            set
            {
                if (Equals(_editTitle, value))
                    return;

                _editTitle = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Current title, bound to EditTitleNameText and cut at its tail when too long; it is
        /// tappable like its caption.
        /// </summary>
        Label _editTitleName;
        public Label EditTitleName
        {
            get { return _editTitleName; }
            set
            {
                if (Equals(_editTitleName, value))
                    return;

                _editTitleName = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Arrow image at the end of the title row, 22 by 22, wired to the same command as the
        /// caption and value.
        /// </summary>
        Image _editTitleJump;
        public Image EditTitleJump
        {
            get { return _editTitleJump; }
            set
            {
                if (Equals(_editTitleJump, value))
                    return;

                _editTitleJump = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Title row of caption, value and arrow, added to FourthBlock ahead of its hairline.
        /// </summary>
        StackLayout _editTitleLayout;
        public StackLayout EditTitleLayout
        {
            get { return _editTitleLayout; }
            set
            {
                if (Equals(_editTitleLayout, value))
                    return;

                _editTitleLayout = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Caption of the description row; tapping it runs EditDescribeCommand.
        /// </summary>
        Label _editDescribe;
        public Label EditDescribe
        {
            get { return _editDescribe; }
            set
            {
                if (Equals(_editDescribe, value))
                    return;

                _editDescribe = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Current description, bound to EditDescribeNameText; long text is cut at the tail so it
        /// stays on one line.
        /// </summary>
        Label _editDescribeName;
        public Label EditDescribeName
        {
            get { return _editDescribeName; }
            set
            {
                if (Equals(_editDescribeName, value))
                    return;

                _editDescribeName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Arrow image at the end of the description row.
        /// </summary>
        Image _editDescribeJump;
        public Image EditDescribeJump
        {
            get { return _editDescribeJump; }
            set
            {
                if (Equals(_editDescribeJump, value))
                    return;

                _editDescribeJump = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Description row, the last row before the photo grid.
        /// </summary>
        StackLayout _editDescribeLayout;
        public StackLayout EditDescribeLayout
        {
            get { return _editDescribeLayout; }
            set
            {
                if (Equals(_editDescribeLayout, value))
                    return;

                _editDescribeLayout = value;
                OnPropertyChanged();
            }
        }



        Label _doorModelImage;
        public Label DoorModelImage
        {
            get { return _doorModelImage; }
            set
            {
                if (Equals(_doorModelImage, value))
                    return;

                _doorModelImage = value;
                OnPropertyChanged();
            }
        }


        Control.AddImgWithWarpView _dorrModelAddImg;
        public Control.AddImgWithWarpView DorrModelAddImg
        {
            get { return _dorrModelAddImg; }
            set
            {
                if (Equals(_dorrModelAddImg, value))
                    return;

                _dorrModelAddImg = value;
                OnPropertyChanged();
            }
        }


        StackLayout _doorModelImageLayout;
        public StackLayout DoorModelImageLayout
        {
            get { return _doorModelImageLayout; }
            set
            {
                if (Equals(_doorModelImageLayout, value))
                    return;

                _doorModelImageLayout = value;
                OnPropertyChanged();
            }
        }

        Label _indoorImage;
        public Label IndoorImage
        {
            get { return _indoorImage; }
            set
            {
                if (Equals(_indoorImage, value))
                    return;

                _indoorImage = value;
                OnPropertyChanged();
            }
        }

        Control.AddImgWithWarpView _indoorAddImg;
        public Control.AddImgWithWarpView IndoorAddImg
        {
            get { return _indoorAddImg; }
            set
            {
                if (Equals(_indoorAddImg, value))
                    return;

                _indoorAddImg = value;
                OnPropertyChanged();
            }
        }


        StackLayout _indoorImageLayout;
        public StackLayout IndoorImageLayout
        {
            get { return _indoorImageLayout; }
            set
            {
                if (Equals(_indoorImageLayout, value))
                    return;

                _indoorImageLayout = value;
                OnPropertyChanged();
            }
        }

        Label _exteriorImage;
        public Label ExteriorImage
        {
            get { return _exteriorImage; }
            set
            {
                if (Equals(_exteriorImage, value))
                    return;

                _exteriorImage = value;
                OnPropertyChanged();
            }
        }

        Control.AddImgWithWarpView _exteriorAddImg;
        public Control.AddImgWithWarpView ExteriorAddImg
        {
            get { return _exteriorAddImg; }
            set
            {
                if (Equals(_exteriorAddImg, value))
                    return;

                _exteriorAddImg = value;
                OnPropertyChanged();
            }
        }

        StackLayout _exteriorImageLayout;
        public StackLayout ExteriorImageLayout
        {
            get { return _exteriorImageLayout; }
            set
            {
                if (Equals(_exteriorImageLayout, value))
                    return;

                _exteriorImageLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Orange text strip of the bottom bar. The save-bar constraints in SetLayouts assume its
        /// 49 height request.
        /// </summary>
        Label _saveEdit;
        public Label SaveEdit
        {
            get { return _saveEdit; }
            set
            {
                if (Equals(_saveEdit, value))
                    return;

                _saveEdit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Wrapper that carries the SaveEditCommand tap and is pinned to the bottom of rootRel,
        /// outside the scroll view.
        /// </summary>
        StackLayout _saveEditLayout;
        public StackLayout SaveEditLayout
        {
            get { return _saveEditLayout; }
            set
            {
                if (Equals(_saveEditLayout, value))
                    return;

                _saveEditLayout = value;
                OnPropertyChanged();
            }
        }



        /// <summary>
        /// Floor-plan image control. Its property is private, but the setter still raises a change
        /// notification named houseTypeImgCtrl.
        /// </summary>
        Control.AddImgWithWarpView _houseTypeImgCtrl;
        private Control.AddImgWithWarpView houseTypeImgCtrl
        {
            get { return _houseTypeImgCtrl; }
            set
            {
                if (Equals(_houseTypeImgCtrl, value))
                    return;

                _houseTypeImgCtrl = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indoor image control. It starts with a limit of 15, and noteMe reads its count and
        /// selection.
        /// </summary>
        Control.AddImgWithWarpView _inDoorImgCtrl;
        private Control.AddImgWithWarpView inDoorImgCtrl
        {
            get { return _inDoorImgCtrl; }
            set
            {
                if (Equals(_inDoorImgCtrl, value))
                    return;

                _inDoorImgCtrl = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Exterior image control. It starts with a limit of 10, and noteMe reads its count and
        /// selection.
        /// </summary>
        Control.AddImgWithWarpView _outDoorImageCtrl;
        private Control.AddImgWithWarpView outDoorImageCtrl
        {
            get { return _outDoorImageCtrl; }
            set
            {
                if (Equals(_outDoorImageCtrl, value))
                    return;

                _outDoorImageCtrl = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Plain fields with no change notification, holding the count labels for floor plan,
        /// indoor and exterior in that order. They are assigned and placed in the section headers
        /// in GetHouseAndRoomTypeImgV and later overwritten by noteMe.
        /// </summary>
        Label currPictureNumLab;
        Label currPictureNumLab_ForRoom;
        Label curraddExteriorImageNumLab;



        /// <summary>
        /// Vertical block of wrapped rows with no padding of its own; each wrapper supplies the 15
        /// side inset.
        /// </summary>
        StackLayout _firstBlock;
        public StackLayout FirstBlock
        {
            get { return _firstBlock; }
            set
            {
                if (Equals(_firstBlock, value))
                    return;

                _firstBlock = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Block for the area, price and layout rows, with the 15 side inset on the block itself.
        /// </summary>
        StackLayout _secondBlock;
        public StackLayout SecondBlock
        {
            get { return _secondBlock; }
            set
            {
                if (Equals(_secondBlock, value))
                    return;

                _secondBlock = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Block of five wrapped rows: state, type, status, source and entrust.
        /// </summary>
        StackLayout _thirdBlock;
        public StackLayout ThirdBlock
        {
            get { return _thirdBlock; }
            set
            {
                if (Equals(_thirdBlock, value))
                    return;

                _thirdBlock = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Block for the title and description rows, with the 15 side inset on the block itself.
        /// </summary>
        StackLayout _fourthBlock;
        public StackLayout FourthBlock
        {
            get { return _fourthBlock; }
            set
            {
                if (Equals(_fourthBlock, value))
                    return;

                _fourthBlock = value;
                OnPropertyChanged();
            }
        }

        StackLayout _fifthBlock;
        public StackLayout FifthBlock
        {
            get { return _fifthBlock; }
            set
            {
                if (Equals(_fifthBlock, value))
                    return;

                _fifthBlock = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Grid returned by GetHouseAndRoomTypeImgV, added to WholeLayout and shown or hidden as a
        /// whole through isEditImageGrid.
        /// </summary>
        Grid _editImageGrid;
        public Grid EditImageGrid
        {
            get { return _editImageGrid; }
            set
            {
                if (Equals(_editImageGrid, value))
                    return;

                _editImageGrid = value;
                OnPropertyChanged();
            }
        }

        ScrollView _scorllWholeLayout;
        public ScrollView ScorllWholeLayout
        {
            get { return _scorllWholeLayout; }
            set
            {
                if (Equals(_scorllWholeLayout, value))
                    return;

                _scorllWholeLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Vertical stack holding every block and band in screen order, and the only content of the
        /// scroll view.
        /// </summary>
        StackLayout _wholeLayout;
        public StackLayout WholeLayout
        {
            get { return _wholeLayout; }
            set
            {
                if (Equals(_wholeLayout, value))
                    return;

                _wholeLayout = value;
                OnPropertyChanged();
            }
        }


        StackLayout _mainStackL;

        public StackLayout mainStackL
        {
            get { return _mainStackL; }
            set
            {
                if (Equals(_mainStackL, value))
                    return;

                _mainStackL = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Computed on every read, so it follows any later change of BindingContext instead of
        /// keeping the first one.
        /// </summary>
        public MiniShopEditLeaseHousePageModel ViewModel
        {
            get
            {
                // Null when the binding context is unset or of another type, which is why noteMe
                // checks it.
                return BindingContext as MiniShopEditLeaseHousePageModel;
            }
        }


        /// <summary>
        /// Root layout, created in SetLayouts and assigned to Content by the constructor. It holds
        /// the top bar, the scroll view and the save bar at positions computed from its own size.
        /// </summary>
        RelativeLayout rootRel;
        /// <summary>
        /// Read once, when the page instance is created and before the constructor body runs. It
        /// requires Application.Current.MainPage to exist at that moment. Labels sized from it do
        /// not resize if the main page width changes later.
        /// </summary>
        double ScreenWidth = Application.Current.MainPage.Width;
        /// <summary>
        /// Builds the controls, then places them, then sets Content. SetLayouts uses the controls
        /// made by InitCtrls and creates rootRel, so this order is required.
        /// </summary>
        public MiniShopEditLeaseHousePage()
        {
            // The system bar is hidden because the page draws its own 64-high bar.
            NavigationPage.SetHasNavigationBar(this, false);
            // With no system bar and zero padding, the iOS page draws from the top edge. The
            // custom bar's 20 top padding in SetLayouts moves its contents below the status bar.
            if (Device.OS == TargetPlatform.iOS)
            {
                // Sets all four sides to zero on iOS; other platforms keep whatever padding the
                // page already has.
                Padding = new Thickness(0, 0, 0, 0);
            }
            // White shows through wherever a row leaves its background unset, such as the
            // first-block wrappers and the third-block rows.
            BackgroundColor = Color.White;


            InitCtrls();
            SetLayouts();

            // rootRel is assigned only inside SetLayouts, so this line must follow that call or
            // Content would be set to null.
            Content = rootRel;
        }
        /// <summary>
        /// 初始化控件的方法
        /// </summary>
        public void InitCtrls()
        {
            #region Return Ctrl
            // Creates every control and its bindings; nothing is placed on the page here.
            Return = new Image
            {
                HeightRequest = 22,
                WidthRequest = 22,
                Source = "returnPreviou.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit,
            };
            // Each tappable view gets its own recognizer. The Command binding resolves once the
            // recognizer takes the page model as its binding context through the image it is added
            // to.
            var returnTapRecognizer = new TapGestureRecognizer();
            // Bindings resolve by property name against the page model set as BindingContext. A
            // name with no matching property fails silently, leaving the tap inert or the text
            // unchanged.
            returnTapRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ReturnCommand");
            Return.GestureRecognizers.Add(returnTapRecognizer);
            #endregion


            #region Title Ctrl
            // FillAndExpand lets the title take the space between the back arrow and the save
            // label, so the centred text sits between them.
            Title = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 18,
                Text = "修改房源信息",
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            #endregion
            #region Save Ctrl
            Save = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            #endregion

            #region FirstBlock

            #region HousesLabel Ctrl FirstBlock
            // Captions use #333333 and values use #afafaf throughout the form, so colour tells the
            // two apart.
            HousesLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "楼盘：",
                TextColor = Color.FromHex("#333333")
            };
            #endregion
            #region HousesLabelName Ctrl FirstBlock
            // The literal text is sample content, shown only until the binding below supplies
            // HousesLabelNameText. The same holds for every bound label on this page.
            HousesLabelName = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.TailTruncation,
                WidthRequest = ScreenWidth - 110,
                FontSize = 14,
                Text = "远洋山水一区",
                TextColor = Color.FromHex("#afafaf")
            };

            HousesLabelName.SetBinding(Label.TextProperty, "HousesLabelNameText");
            #endregion

            #region Residential_BuyingSelling Ctrl FirstBlock
            // Both layout options fill, so the label covers its 45-high row, and the centred text
            // alignment places the text in the middle of it.
            Residential_BuyingSelling = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 11,
                Text = "住宅 —— 流通",
                TextColor = Color.FromHex("#333333")
            };
            Residential_BuyingSelling.SetBinding(Label.TextProperty, "Residential_BuyingSellingText");
            #endregion

            #region Decorate Ctrl FirstBlock
            // Caption and value both expand, so each takes half the row, and the value's end
            // alignment pushes its text to the right edge. The same split is used for every
            // two-label row in the first and third blocks.
            Decorate = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "装修",
                TextColor = Color.FromHex("#333333")
            };
            // Unlike the captions of the second block, this caption is bound, so DecorateText
            // replaces the literal.
            Decorate.SetBinding(Label.TextProperty, "DecorateText");

            #endregion
            #region DecorateName Ctrl FirstBlock

            DecorateName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "简单装修",
                TextColor = Color.FromHex("#afafaf")
            };
            DecorateName.SetBinding(Label.TextProperty, "DecorateNameText");
            #endregion

            #region Toward Ctrl FirstBlock
            Toward = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "朝向",
                TextColor = Color.FromHex("#333333")
            };
            Toward.SetBinding(Label.TextProperty, "TowardText");
            #endregion
            #region TowardName Ctrl FirstBlock
            TowardName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "东南",
                TextColor = Color.FromHex("#afafaf")
            };
            TowardName.SetBinding(Label.TextProperty, "TowardNameText");
            #endregion
            #endregion


            #region SecondBlock
            #region Area Ctrl SecondBlock
            // Every second-block caption is unbound, so its literal text stays on screen whatever
            // the page model holds.
            Area = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "面积",
                TextColor = Color.FromHex("#333333")
            };
            #endregion

            #region AreaNumber Ctrl SecondBlock
            // AreaNumberText is shown as supplied; the unit comes from its own label.
            AreaNumber = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "128.7",
                TextColor = Color.FromHex("#afafaf")
            };
            AreaNumber.SetBinding(Label.TextProperty, "AreaNumberText");
            #endregion
            #region AreaUnit Ctrl SecondBlock
            // This 32 margin adds to the row's 32 spacing, so the unit sits 64 from the number.
            AreaUnit = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "m²",
                TextColor = Color.FromHex("#333333"),
                Margin = new Thickness(32, 0, 0, 0)
            };
            #endregion

            #region Price Ctrl SecondBlock
            Price = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "价格",
                TextColor = Color.FromHex("#333333")
            };
            #endregion

            #region PriceNumber Ctrl SecondBlock
            PriceNumber = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "550",
                TextColor = Color.FromHex("#afafaf")
            };
            PriceNumber.SetBinding(Label.TextProperty, "PriceNumberText");
            #endregion
            #region PriceUnit Ctrl SecondBlock

            PriceUnit = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "元/月",
                TextColor = Color.FromHex("#333333"),
                Margin = new Thickness(32, 0, 0, 0)
            };
            #endregion

            #region DoorModel Ctrl SecondBlock
            DoorModel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "户型",
                TextColor = Color.FromHex("#333333")
            };
            #endregion

            #region DoorModelRoom Ctrl SecondBlock
            // The three layout parts each show their own bound text and sit 32 apart in the row.
            // Each value is shown as supplied; nothing here joins or parses them.
            DoorModelRoom = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "3室",
                TextColor = Color.FromHex("#afafaf")
            };
            DoorModelRoom.SetBinding(Label.TextProperty, "DoorModelRoomText");
            #endregion
            #region DoorModelHall Ctrl SecondBlock
            DoorModelHall = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "1厅",
                TextColor = Color.FromHex("#afafaf")
            };
            DoorModelHall.SetBinding(Label.TextProperty, "DoorModelHallText");
            #endregion
            #region DoorModelWho Ctrl SecondBlock
            DoorModelWho = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Text = "1卫",
                TextColor = Color.FromHex("#afafaf")
            };
            DoorModelWho.SetBinding(Label.TextProperty, "DoorModelWhoText");
            #endregion

            #endregion

            #region ThirdBlock
            #region State Ctrl ThirdBlock
            // Third-block rows reuse the first-block pattern: caption and value both
            // FillAndExpand, with the value's text aligned to the end.
            State = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "状态",
                TextColor = Color.FromHex("#333333")
            };
            #endregion
            #region StateName Ctrl ThirdBlock
            StateName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "流通",
                TextColor = Color.FromHex("#afafaf")
            };
            StateName.SetBinding(Label.TextProperty, "StateNameText");
            #endregion

            #region TypeLabel Ctrl ThirdBlock
            TypeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "类型",
                TextColor = Color.FromHex("#333333")
            };
            #endregion
            #region TypeLabelName Ctrl ThirdBlock
            TypeLabelName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "流通",
                TextColor = Color.FromHex("#afafaf")
            };
            TypeLabelName.SetBinding(Label.TextProperty, "TypeLabelNameText");
            #endregion

            #region StatusQuo Ctrl ThirdBlock
            StatusQuo = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "现状",
                TextColor = Color.FromHex("#333333")
            };
            #endregion
            #region StatusQuoName Ctrl ThirdBlock
            StatusQuoName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "流通",
                TextColor = Color.FromHex("#afafaf")
            };
            StatusQuoName.SetBinding(Label.TextProperty, "StatusQuoNameText");
            #endregion
            #region Source Ctrl ThirdBlock
            Source = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "来源",
                TextColor = Color.FromHex("#333333")
            };
            #endregion
            #region SourceName Ctrl ThirdBlock
            SourceName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "其他",
                TextColor = Color.FromHex("#afafaf")
            };
            SourceName.SetBinding(Label.TextProperty, "SourceNameText");
            #endregion

            #region Entrust Ctrl ThirdBlock
            Entrust = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "委托",
                TextColor = Color.FromHex("#333333")
            };
            #endregion
            #region EntrustName Ctrl ThirdBlock
            EntrustName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "限时独家",
                TextColor = Color.FromHex("#afafaf")
            };
            EntrustName.SetBinding(Label.TextProperty, "EntrustNameText");
            #endregion
            #endregion

            #region FourthBlock
            #region EditTitle Ctrl FourthBlock
            // Start options keep the caption at its natural width and leave the rest of the row to
            // EditTitleName.
            EditTitle = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "标题",
                TextColor = Color.FromHex("#333333")
            };

            // Caption, value and arrow each get their own recognizer bound to EditTitleCommand, so
            // a tap on any of the three opens the title editor.
            var editTitleTapGestureRecognizer = new TapGestureRecognizer();
            editTitleTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "EditTitleCommand");
            // 将TapGestureRecognizer添加到控件的GesstureRecognizers集合中
            EditTitle.GestureRecognizers.Add(editTitleTapGestureRecognizer);
            #endregion

            #region EditTitleName Ctrl FourthBlock
            // Leaves 110 of the screen width for the caption and arrow; longer titles end in an
            // ellipsis.
            EditTitleName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation,
                Margin = new Thickness(20, 0, 5, 0),
                WidthRequest = ScreenWidth - 110,
                FontSize = 14,
                Text = "请输入房源标题",
                TextColor = Color.FromHex("#afafaf")
            };
            EditTitleName.SetBinding(Label.TextProperty, "EditTitleNameText");
            var clickRecoginzer = new TapGestureRecognizer();
            clickRecoginzer.SetBinding(TapGestureRecognizer.CommandProperty, "EditTitleCommand");
            EditTitleName.GestureRecognizers.Add(clickRecoginzer);
            #endregion

            #region EditTitleJump Ctrl FourthBlock
            // End options push the arrow to the right edge of the row, after the expanding value
            // label.
            EditTitleJump = new Image
            {
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = "nextPage.png",
                Aspect = Aspect.AspectFit,
            };
            var clickRecoginzer_jump = new TapGestureRecognizer();
            clickRecoginzer_jump.SetBinding(TapGestureRecognizer.CommandProperty, "EditTitleCommand");
            EditTitleJump.GestureRecognizers.Add(clickRecoginzer_jump);
            #endregion

            #region EditDescribe Ctrl FourthBlock
            EditDescribe = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "描述",
                TextColor = Color.FromHex("#333333")
            };
            // Same three-way wiring as the title row, here bound to EditDescribeCommand.
            var EditDescribe_ = new TapGestureRecognizer();
            EditDescribe_.SetBinding(TapGestureRecognizer.CommandProperty, "EditDescribeCommand");
            // 将TapGestureRecognizer添加到控件的GesstureRecognizers集合中
            EditDescribe.GestureRecognizers.Add(EditDescribe_);
            #endregion

            #region EditDescribeName Ctrl FourthBlock
            // Sized like EditTitleName: a 20 left margin, a 5 right margin and the same
            // ScreenWidth-based width request.
            EditDescribeName = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(20, 0, 5, 0),
                WidthRequest = ScreenWidth - 110,
                FontSize = 14,
                Text = "请输入房源描述",
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.FromHex("#afafaf")
            };
            EditDescribeName.SetBinding(Label.TextProperty, "EditDescribeNameText");

            var EditDescribeName_ = new TapGestureRecognizer();
            EditDescribeName_.SetBinding(TapGestureRecognizer.CommandProperty, "EditDescribeCommand");
            // 将TapGestureRecognizer添加到控件的GesstureRecognizers集合中
            EditDescribeName.GestureRecognizers.Add(EditDescribeName_);
            #endregion
            #region EditDescribeJump Ctrl FourthBlock
            EditDescribeJump = new Image
            {
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = "nextPage.png",
                Aspect = Aspect.AspectFit,
            };
            var EditDescribeJump_ = new TapGestureRecognizer();
            EditDescribeJump_.SetBinding(TapGestureRecognizer.CommandProperty, "EditDescribeCommand");
            EditDescribeJump.GestureRecognizers.Add(EditDescribeJump_);
            #endregion

            #endregion

            #region FifthBlock
            var imgicon = new ObservableCollection<ImageSource>()
            {
                ImageSource.FromFile("BigImge.jpg"),
                ImageSource.FromFile("icon.png")
            };
            #region DoorModelImage Ctrl FifthBlock
            DoorModelImage = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "户型图(1/6)",
                TextColor = Color.FromHex("#333333")
            };
            #endregion

            #region DorrModelAddImg Ctrl FifthBlock
            DorrModelAddImg = new Control.AddImgWithWarpView(6, true)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            #endregion

            #region IndoorImage Ctrl FifthBlock
            IndoorImage = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "室内图(2/20)",
                TextColor = Color.FromHex("#333333")
            };
            #endregion
            #region IndoorAddImg Ctrl FifthBlock

            IndoorAddImg = new Control.AddImgWithWarpView(20, true)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            #endregion
            #region ExteriorImage Ctrl FifthBlock

            ExteriorImage = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "外景图(2/20)",
                TextColor = Color.FromHex("#333333")
            };
            #endregion

            #region ExteriorAddImg Ctrl FifthBlock

            ExteriorAddImg = new Control.AddImgWithWarpView(10, true)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand

            };

            #endregion

            #region SaveEdit Ctrl FifthBlock
            // Height must match the 49 used for the save bar's constraints in SetLayouts.
            SaveEdit = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 49,
                BackgroundColor = Color.FromHex("#ffa509"),
                FontSize = 18,
                Text = "保存",
                TextColor = Color.White
            };
            #endregion
            #endregion
        }
        /// <summary>
        /// 控件添加到页面的方法
        /// </summary>
        public void SetLayouts()
        {
            #region WholeLayout
            // Places the controls into blocks inside a scrolling stack, then fixes the navigation
            // bar and the save bar around it in rootRel. It must run after InitCtrls, because
            // every row references controls created there.
            WholeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };
            #endregion

            #region NavigationBar

            // Children order gives back arrow on the left, title in the middle and save label on
            // the right.
            NavigationBar = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 44,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = {
                                Return,
                                Title,
                                Save
							}
            };


            // On iOS the 20 top padding keeps the back arrow, title and save label below the
            // status bar within the 64-high slot. Other platforms get a 5 bottom padding instead.
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Worked example: the 64 slot minus the 20 top padding leaves 44 for the children,
                // which matches HeightRequest, and the 15 on each side insets the arrow and the
                // save label.
                NavigationBar.Padding = new Thickness(15, 20, 15, 0);
            }
            else
            {
                // Elsewhere no top inset is added. The 64 slot minus the 5 bottom padding leaves
                // 59, and the children's centred vertical options place them within that band.
                NavigationBar.Padding = new Thickness(15, 0, 15, 5);
            }

            #endregion

            #region FirstBlock
            FirstBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };
            #endregion

            #region FirstBlock_Horizontal1

            // This row sets a white background and 32 spacing with Start children, so the caption
            // and name sit side by side from the left instead of at opposite edges.
            HousesLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 32,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
				{
					HousesLabel,
                    HousesLabelName
                }
            };
            #endregion

            #region FirstBlock_Horizontal1_StackLayout
            // Each first-block row is wrapped with its separator in a stack padded 15 on both
            // sides. This insets the hairline to match the text, and hiding a wrapper hides its
            // separator too.
            var FirstBlock_Horizontal1_StackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    HousesLayout,CreateLine()
                }
            };
            // The order of the Add calls is the top-to-bottom order on screen.
            FirstBlock.Children.Add(FirstBlock_Horizontal1_StackLayout);
            #endregion

            #region FirstBlock_Horizontal2
            Residential_BuyingSellingLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    Residential_BuyingSelling
                }
            };
            #endregion

            #region FirstBlock_Horizontal2_StackLayout
            var FirstBlock_Horizontal2_StackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    Residential_BuyingSellingLayout,CreateLine()
                }
            };
            FirstBlock.Children.Add(FirstBlock_Horizontal2_StackLayout);
            #endregion

            #region FirstBlock_Horizontal3
            // Zero spacing lets the two expanding labels split the row width evenly.
            DecorateLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    Decorate,DecorateName
                }
            };

            #endregion

            #region FirstBlock_Horizontal3_StackLayout
            var IsDecoratesLayout_Horizontal3_StackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    DecorateLayout,CreateLine()
                }
            };
            // isDecoratesLayout hides the row and its separator together, since both sit in this
            // wrapper.
            IsDecoratesLayout_Horizontal3_StackLayout.SetBinding(VisualElement.IsVisibleProperty, "isDecoratesLayout");
            FirstBlock.Children.Add(IsDecoratesLayout_Horizontal3_StackLayout);
            #endregion

            #region FirstBlock_Horizontal4
            TowardLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    Toward,TowardName
                }
            };

            #endregion

            #region FirstBlock_Horizontal4_StackLayout
            var FirstBlock_Horizontal4_StackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    TowardLayout,CreateLine()
                }
            };
            // isTowardsLayout hides the orientation row with its separator.
            FirstBlock_Horizontal4_StackLayout.SetBinding(VisualElement.IsVisibleProperty, "isTowardsLayout");
            // Worked numbers: each wrapper is a 45 row plus a 0.5 hairline, so with both bound
            // flags true FirstBlock is 4 × 45.5 = 182 high, and each false flag removes 45.5,
            // since the stack gives hidden children no space.
            FirstBlock.Children.Add(FirstBlock_Horizontal4_StackLayout);
            #endregion

            // A thick band separates this block from the next. The same follows the second and
            // third blocks.
            WholeLayout.Children.Add(FirstBlock);
            WholeLayout.Children.Add(CoarseCreateLine());
            #region SecondBlock
            // Here the 15 padding sits on the block itself, so rows and separators are added
            // directly without wrappers.
            SecondBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0)
            };
            #endregion

            #region SecondBlock_Horizontal1
            // White strip whose 32 spacing and Start children place caption, number and unit from
            // the left in that order.
            AreaLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 32,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
				{
					Area,
					AreaNumber,
					AreaUnit
				}
            };
            SecondBlock.Children.Add(AreaLayout);
            SecondBlock.Children.Add(CreateLine());
            #endregion

            #region SecondBlock_Horizontal2
            PriceLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 32,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
				{
					Price,
					PriceNumber,
					PriceUnit
				}
            };
            SecondBlock.Children.Add(PriceLayout);
            SecondBlock.Children.Add(CreateLine());
            #endregion

            #region SecondBlock_Horizontal3
            DoorModelLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 32,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children=
                {
                    DoorModel,
                    DoorModelRoom,
                    DoorModelHall,
                    DoorModelWho
                }
            };
            // Only the row is bound. The separator added next sits outside it and stays visible
            // when isDoorModel is false.
            DoorModelLayout.SetBinding(VisualElement.IsVisibleProperty, "isDoorModel");
            // Hiding this row removes its 45 from the block height, while the 0.5 hairline added
            // next remains.
            SecondBlock.Children.Add(DoorModelLayout);
            SecondBlock.Children.Add(CreateLine());
            #endregion

            WholeLayout.Children.Add(SecondBlock);
            WholeLayout.Children.Add(CoarseCreateLine());

            #region ThirdBlock
            ThirdBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };
            #endregion

            #region ThirdBlock_Horizontal1
            StateLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    State,StateName
                }
            };

            #endregion

            #region ThirdBlock_Horizontal1_StackLayout
            // This wrapper has no visibility binding, so the state row always shows. The source
            // and entrust rows below are the same.
            var IsStateLayout_Horizontal1_StackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    StateLayout,CreateLine()
                }
            };
            ThirdBlock.Children.Add(IsStateLayout_Horizontal1_StackLayout);
            #endregion

            #region ThirdBlock_Horizontal2
            TypeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    TypeLabel,TypeLabelName
                }
            };

            #endregion

            #region ThirdBlock_Horizontal2_StackLayout
            var IsTypeLayout_Horizontal2_StackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    TypeLayout,CreateLine()
                }
            };
            // isTypeLayout hides the type row with its separator.
            IsTypeLayout_Horizontal2_StackLayout.SetBinding(VisualElement.IsVisibleProperty, "isTypeLayout");
            ThirdBlock.Children.Add(IsTypeLayout_Horizontal2_StackLayout);
            #endregion

            #region ThirdBlock_Horizontal3
            StatusQuoLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    StatusQuo,StatusQuoName
                }
            };

            #endregion

            #region ThirdBlock_Horizontal3_StackLayout
            var IsStatusQuoLayout_Horizontal3_StackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    StatusQuoLayout,CreateLine()
                }
            };
            // isStatusQuoLayout hides the status row with its separator.
            IsStatusQuoLayout_Horizontal3_StackLayout.SetBinding(VisualElement.IsVisibleProperty, "isStatusQuoLayout");
            ThirdBlock.Children.Add(IsStatusQuoLayout_Horizontal3_StackLayout);
            #endregion

            #region ThirdBlock_Horizontal4
            SourceLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    Source,SourceName
                }
            };

            #endregion

            #region ThirdBlock_Horizontal4_StackLayout
            var IsSourceLayout_Horizontal4_StackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    SourceLayout,CreateLine()
                }
            };
            ThirdBlock.Children.Add(IsSourceLayout_Horizontal4_StackLayout);
            #endregion

            #region ThirdBlock_Horizontal5
            EntrustLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    Entrust,EntrustName
                }
            };

            #endregion

            #region ThirdBlock_Horizontal5_StackLayout
            var IsEntrustLayout_Horizontal5_StackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                {
                    EntrustLayout,CreateLine()
                }
            };
            ThirdBlock.Children.Add(IsEntrustLayout_Horizontal5_StackLayout);
            #endregion
            // With every row shown, ThirdBlock is 5 × 45.5 = 227.5 high; hiding the type or status
            // row takes 45.5 off for each.
            WholeLayout.Children.Add(ThirdBlock);
            WholeLayout.Children.Add(CoarseCreateLine());


            #region FourthBlock
            FourthBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0)
            };

            #endregion

            #region FourthBlock_Horizontal1
            // Caption, value and arrow with zero spacing; the value's 20 and 5 margins supply the
            // gaps on either side of it.
            EditTitleLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    EditTitle,EditTitleName,EditTitleJump
                }
            };

            FourthBlock.Children.Add(EditTitleLayout);
            FourthBlock.Children.Add(CreateLine());
            #endregion

            #region FourthBlock_Horizontal2
            EditDescribeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 45,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    EditDescribe,EditDescribeName,EditDescribeJump
                }
            };

            FourthBlock.Children.Add(EditDescribeLayout);
            FourthBlock.Children.Add(CreateLine());
            #endregion

            // No thick band follows this block; the image grid comes straight after it.
            WholeLayout.Children.Add(FourthBlock);

            #region FifthBlock

            // isEditImageGrid shows or hides the whole photo section at once.
            EditImageGrid = GetHouseAndRoomTypeImgV();
            // When isEditImageGrid is false the stack gives the grid no space, and the description
            // row's hairline becomes the last item in WholeLayout.
            EditImageGrid.SetBinding(VisualElement.IsVisibleProperty, "isEditImageGrid");

            WholeLayout.Children.Add(EditImageGrid);
            // Fills the 49-high slot that rootRel gives it, and the label inside asks for the same
            // 49.
            SaveEditLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    SaveEdit,
                }
            };

            // The tap is attached to the whole save bar layout rather than the label, so it covers
            // the full 49-high strip.
            var IsSaveEditLayout_Tap = new TapGestureRecognizer();
            IsSaveEditLayout_Tap.SetBinding(TapGestureRecognizer.CommandProperty, "SaveEditCommand");
            SaveEditLayout.GestureRecognizers.Add(IsSaveEditLayout_Tap);



            #endregion

            #region ScrollWholeLayout
            // Only WholeLayout scrolls. The navigation bar and the save bar are added to rootRel
            // separately, so they stay fixed.
            var scrollWholeLayout = new ScrollView
            {
                Content = WholeLayout
            };
            #endregion


            rootRel = new RelativeLayout();
            int navigationBarH = 64;
            // Extra space kept below the save bar. It stays 0 except on the iOS device type
            // checked below.
            int bottomMargin = 0;
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Needs an IDeviceTypServer registration in FreshIOC, and is only resolved on iOS.
                IDeviceTypServer service = FreshMvvm.FreshIOC.Container.Resolve<IDeviceTypServer>();
                string deviceType = service.GetDeviceTypeStrFunc();
                // Exact string match. Any other value from the service keeps the default margin.
                if (deviceType == "IPHONE_SIZE_5.8")//iphone_ X
                {
                    navigationBarH = 84;
                    // On that device type the save bar rises by 34 and the scroll view loses the
                    // same 34, through the constraints below.
                    bottomMargin = 34;
                }
            }


            // The page is three stacked regions: a 64-high bar at the top, the scroll view in the
            // middle and the 49-high save bar at the bottom. The scroll view's bottom edge meets
            // the save bar's top edge. Example: on a parent 812 high with bottomMargin 34, the
            // scroll runs from 64 to 729 and the save bar from 729 to 778.
            rootRel.Children.Add(NavigationBar,
                 Constraint.RelativeToParent((layoutView) =>
                 {
                     return 0;
                 }),
                Constraint.RelativeToParent((layoutView) =>
                {
                    return 0;
                }),
                Constraint.RelativeToParent((layoutView) =>
                {
                    return layoutView.Width;
                }),
                Constraint.RelativeToParent((layoutView) =>
                {
                    // The bar's laid-out height is fixed at 64 here, not its own HeightRequest of
                    // 44. The scroll view's top at 64 and the 64 in its height formula must stay
                    // equal to this value.
                    return 64;
                })
            );

            // The scroll view's top is 64, directly under the bar, and its width follows the
            // parent.
            rootRel.Children.Add(scrollWholeLayout,
                 Constraint.RelativeToParent((layoutView) =>
                 {
                     return 0;
                 }),
                Constraint.RelativeToParent((layoutView) =>
                {
                    return 64;
                }),
                Constraint.RelativeToParent((layoutView) =>
                {
                    return layoutView.Width;
                }),
                Constraint.RelativeToParent((layoutView) =>
                {
                    // Subtracts the top bar, the save bar and the bottom margin, so neither fixed
                    // bar covers scrolled content.
                    return layoutView.Height - 64 - 49 - bottomMargin;
                })
            );
            // Worked example: on a parent 667 high with bottomMargin 0, the save bar spans 618 to
            // 667 and the scroll view spans 64 to 618.
            rootRel.Children.Add(SaveEditLayout,
                Constraint.RelativeToParent((layoutView) =>
                {
                    return 0;
                }),
               Constraint.RelativeToParent((layoutView) =>
               {

                   // Anchored to the bottom and raised by bottomMargin. The 49 here and below must
                   // match SaveEdit's HeightRequest.
                   return layoutView.Height - 49 - bottomMargin;
               }),
               Constraint.RelativeToParent((layoutView) =>
               {
                   return layoutView.Width;

               }),
               Constraint.RelativeToParent((layoutView) =>
               {
                   return 49;
               })
           );
        }

        /// <summary>
        /// Runs whenever any of the three image controls raises Listener. It always refreshes all
        /// three counters and all three lists, not only the control that changed. It writes to the
        /// three count labels, so those labels must already be assigned before any control can
        /// raise Listener.
        /// </summary>
        void noteMe()
        {
                // The shown count is CurrentAllImgNums minus one. A control reporting 4 shows 3.
                // No clamping is applied, so a reported 0 yields -1.
                var houseTypeImgCount = houseTypeImgCtrl.CurrentAllImgNums -1 ;
                var inDoorImgCount = inDoorImgCtrl.CurrentAllImgNums -1;
                var outDoorImgCount = outDoorImageCtrl.CurrentAllImgNums -1 ;

                // The denominators 6, 15 and 10 are literal text matching the constructor limits
                // in GetHouseAndRoomTypeImgV. They do not follow the bound HouseTypeMax, IndoorMax
                // and OutDoorMax values, so change both together. Example: a floor-plan control
                // reporting 4 reads (3/6).
                currPictureNumLab.Text = "(" + houseTypeImgCount + "/6)";
                currPictureNumLab_ForRoom.Text = "(" + inDoorImgCount + "/15)";
                curraddExteriorImageNumLab.Text = "(" + outDoorImgCount + "/10)" ;

                // ViewModel is null until a MiniShopEditLeaseHousePageModel is the binding
                // context, and until then only the labels change. Each call overwrites all three
                // page model lists with the controls' current SelectImageList.
                if(ViewModel != null){
                    ViewModel.HouseTypeImgListIOS = houseTypeImgCtrl.SelectImageList;
                    ViewModel.InDoorImgListIOS = inDoorImgCtrl.SelectImageList;
                    ViewModel.OutDoorImgListIOS = outDoorImageCtrl.SelectImageList;
                }


        }

        /// <summary>
        /// Builds the photo section with three parts: indoor, floor plan and exterior. Each part
        /// has a caption, a live count label and an image control. The controls are kept in
        /// properties because noteMe reads them later.
        /// </summary>
        Grid GetHouseAndRoomTypeImgV()
        {
            // The MaxImgNums binding below can replace this starting limit with the page model's
            // HouseTypeMax. The same applies to the indoor and exterior controls with IndoorMax
            // and OutDoorMax.
            houseTypeImgCtrl = new Control.AddImgWithWarpView(6, true);
            // All three controls share this one handler.
            houseTypeImgCtrl.Listener += noteMe;
            // ItemsSource comes from the page model's HouseTypeImgList, while noteMe writes
            // selections to HouseTypeImgListIOS, a different property.
            houseTypeImgCtrl.SetBinding(Control.AddImgWithWarpView.ItemsSourceProperty, "HouseTypeImgList");
            houseTypeImgCtrl.SetBinding(Control.AddImgWithWarpView.MaxImgNumsProperty, "HouseTypeMax");
            // Indoor control, wired like the floor-plan one but starting with 15 and bound to
            // InDoorImgList and IndoorMax.
            inDoorImgCtrl = new Control.AddImgWithWarpView(15, true);
            inDoorImgCtrl.Listener += noteMe;
            inDoorImgCtrl.SetBinding(Control.AddImgWithWarpView.ItemsSourceProperty, "InDoorImgList");
            inDoorImgCtrl.SetBinding(Control.AddImgWithWarpView.MaxImgNumsProperty, "IndoorMax");
            // Exterior control, starting with 10 and bound to OutDoorImgList and OutDoorMax.
            outDoorImageCtrl = new Control.AddImgWithWarpView(10, true);
            outDoorImageCtrl.Listener += noteMe;
            outDoorImageCtrl.SetBinding(Control.AddImgWithWarpView.ItemsSourceProperty, "OutDoorImgList");
            outDoorImageCtrl.SetBinding(Control.AddImgWithWarpView.MaxImgNumsProperty, "OutDoorMax");

            // The counters start at zero against fixed caps, and change only when noteMe runs.
            currPictureNumLab = new Label { FontSize = 14, TextColor = Color.FromHex("#333333"), VerticalOptions = LayoutOptions.Center, Text = "(0/6)" };
            currPictureNumLab_ForRoom = new Label { FontSize = 14, TextColor = Color.FromHex("#333333"), VerticalOptions = LayoutOptions.Center, Text = "(0/15)" };
            curraddExteriorImageNumLab = new Label { FontSize = 14, TextColor = Color.FromHex("#333333"), VerticalOptions = LayoutOptions.Center, Text = "(0/10)" };

            // Screen order is indoor, floor plan, exterior, which differs from the order the
            // controls are created in above.
            var allImageViewStackLayoutV = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Spacing = 10,
                Padding = new Thickness(15, 15, 15, 15),
                Children =
                {
                    new StackLayout {
                        // First section: a header row with the indoor caption and its count,
                        // followed by the indoor control wrapped in a horizontal stack.
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Spacing=5,
                        Children=
                            {
                                new StackLayout {
                                      // A 27-high header in which 10 spacing separates the caption
                                      // from its count, so the caption is followed by (0/15) until
                                      // noteMe first runs.
                                      Orientation=StackOrientation.Horizontal,
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    HeightRequest=27,
                                    Spacing=10,
                                   Children=
                                    {
                                         new Label { HorizontalOptions = LayoutOptions.Start,
                                         VerticalOptions=LayoutOptions.Center,
                                         Text="室内图",
                                        TextColor = Color.FromHex("#333333"), FontSize = 14 },
                                        currPictureNumLab_ForRoom,
                                    }
                                },
                                new StackLayout { Orientation=StackOrientation.Horizontal,
                                    Children=
                                    {
                                        inDoorImgCtrl,

                                    }
                                }
                            }

                    },

                    new StackLayout {
                        Spacing =5,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Children=
                        {
                            new StackLayout {  Orientation=StackOrientation.Horizontal,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                HeightRequest=27,
                                Spacing=10,
                                Children =
                                {
                                    new Label { HorizontalOptions = LayoutOptions.Start,
                                         VerticalOptions=LayoutOptions.Center,
                                         Text="户型图",
                                        TextColor = Color.FromHex("#333333"), FontSize = 14 },currPictureNumLab,
                                }
                            },
                            new StackLayout {Orientation=StackOrientation.Horizontal,
                                Children=
                                {
                                    houseTypeImgCtrl,
                                }
                            },
                        }
                    },
                    new StackLayout {
                            Spacing=5,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Children =
                        {
                            new StackLayout { Orientation=StackOrientation.Horizontal,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                HeightRequest=27,
                                Spacing=10,
                                Children=
                                {
                                     new Label { HorizontalOptions = LayoutOptions.Start,
                                         VerticalOptions=LayoutOptions.Center,
                                         Text="外景图",
                                        TextColor = Color.FromHex("#333333"), FontSize = 14 }, curraddExteriorImageNumLab,
                                }
                            },
                            new StackLayout { Orientation=StackOrientation.Horizontal,
                                Children =
                                {
                                    outDoorImageCtrl
                                }
                            },
                        }
                    },

                }

            };
            // A single auto-height row makes the grid's height follow the stacked content, and the
            // outer ScrollView handles any overflow.
            var imagesGrid = new Grid();
            imagesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            imagesGrid.Children.Add(allImageViewStackLayoutV, 0, 0);

            return imagesGrid;
        }

        /// <summary>
        /// Returns a new 0.5-high separator on each call, because a view instance can have only one
        /// parent.
        /// </summary>
        public static BoxView CreateLine()
        {
            // Static and keeps no page state, so every call is independent. FillAndExpand
            // stretches the line across the padded width of its parent, which insets it 15 from
            // each edge.
            var lineBoxView = new BoxView
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            return lineBoxView;
        }

        /// <summary>
        /// A 10-high band in the separator colour, used between blocks as a section gap rather than
        /// a hairline.
        /// </summary>
        public static BoxView CoarseCreateLine()
        {
            // Ten high, so each band adds 10 to WholeLayout's height; three bands are added, one
            // after each of the first three blocks.
            var lineBoxView = new BoxView
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 10,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            return lineBoxView;
        }
    }

}
