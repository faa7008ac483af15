/*
 * Holds references to the Xamarin.Forms views of a page: StackLayouts, Labels, Images, Grids,
 * BoxViews, a carousel control, a ScrollView and four screen-size doubles. Some of these fields
 * are exposed through public properties. Each setter compares the incoming view with the stored
 * one, writes the field, then calls OnPropertyChanged with the property's name as a string
 * literal. A caller's assignment goes into a private field and comes out as a change notification,
 * and the getter hands the same reference back. The properties share no state, so they can be
 * assigned in any order, and a group of related views needs one assignment per member.
 */
using System;

using Xamarin.Forms;

namespace FenviVex.Pages.MiniShop
{
	public partial class MiniShopNewsHousePage : FenviVex.Common.BaseContentPage
	{
        /// <summary>
        /// Every field in this list is a StackLayout reference and stays null until something
        /// assigns it. Most of them back a property below. No property that follows wraps
        /// _shareLabelLayout, _sImageAndLabelLayout, _previewLayout, _previewLabelLayout,
        /// _pImageAndLabelLayout, _share_Preview_Details, _firstBlock through _fifthBlock,
        /// _wholeLayout, _cover, _previewLayoutExpandLine, _previewLayoutExpand,
        /// _doorModelHouseDescribeLayout, _state_TowardLayout or _state_DoorModel_Laoyout. Writing
        /// those fields therefore raises no notification.
        /// </summary>
        private StackLayout _doorModelLayout, _propertyNatureLayout, _rewardRewardOutLayout, _subwayNearLableLayout, _subwayNearLableLine, _carportLableLayout, _carportLableLine, _schoolNearLableLayout, _schoolNearLableLine, _fourthLabelLayout, _fourthLabelLine, _lableLayout, _dorrModeLayout, _image_a_Layout, _image_b_Layout, _imageLayout, _dorrModeLayout_A, _dorrModeLayout_B, _dorrMode_A_BLayout, _dorrMode_ANLayout, _dorrMode_BNLayout, _dorrMode_A_BNameLayout, _propertyDescriptionLayout, _communityProfileLayout, _projectIntroductionLayout, _bouncedTitleLayout, _btnLayout, _bouncedLayout, _ashesShadow, _housingDetailsLayout, _housingDetailsLabelLayout, _hImageAndLabelLayout, _shareLayout, _shareLabelLayout, _sImageAndLabelLayout, _previewLayout, _previewLabelLayout, _pImageAndLabelLayout, _share_Preview_Details, _firstBlock, _secondBlock, _thirdBlock, _fourthBlock, _fifthBlock, _wholeLayout, _cover, _previewLayoutExpandLine, _previewLayoutExpand, _doorModelHouseDescribeLayout, _state_TowardLayout, _state_DoorModel_Laoyout;
        /// <summary>
        /// These Label fields stay null until assigned. _shareLabel, _previewLabel, _shutDown,
        /// _doorModelTextLabel, _houseDescribe, _state and _toward have no property below. Each of
        /// the others backs a property with the same name, minus the underscore and with the first
        /// letter raised. The exceptions are aLable and bLable, which keep their lowercase first
        /// letter.
        /// </summary>
        private Label _propertyRights, _propertyRightsName, _architectureType, _architectureTypeName, _reward, _rewardName, _rewardOutTime, _rewardOutTimeName, _subwayNearLable, _carportLable, _schoolNearLable, _fourthLabel, _doorModelNumber, _all, _aLable, _bLable, _dorrMode_A, _dorrMode_AState, _dorrMode_B, _dorrMode_BState, _dorrMode_AName, _dorrMode_ANumber, _dorrMode_BName, _dorrMode_BNumber, _propertyDescription, _propertyDescriptionContext, _communityProfile, _projectIntroduction, _bouncedTitle, _messageOne, _messageTwo, _messageThree, _confirmBtn, _cancelBtn, _housingDetailsLabel, _shareLabel, _previewLabel, _shutDown, _doorModelTextLabel, _houseDescribe, _state, _toward;
        /// <summary>
        /// Of these nine Image fields, only _preview has no property below. The other eight back
        /// properties such as Share and AllContext, and they raise notifications only when assigned
        /// through those properties.
        /// </summary>
        private Image _dorrModeImage, _image_a, _image_b, _allContext, _goCommunityProfile, _goProjectIntroduction, _housingDetails, _share, _preview;
        /// <summary>
        /// Only _image_aGrid and _image_bGrid are wrapped by properties below.
        /// _housingDetailsAndShareAndPreview and _wholeGrid are reached through their fields alone,
        /// so changing them announces nothing.
        /// </summary>
        private Grid _image_aGrid, _image_bGrid, _housingDetailsAndShareAndPreview, _wholeGrid;
        /// <summary>
        /// No property below wraps the three BoxView fields. They start null, and assigning them
        /// raises no notification.
        /// </summary>
        private BoxView _shareBox, _previewBox, _detailsBox;
        /// <summary>
        /// The carousel type is written with its full namespace because no using directive in the
        /// file imports it. Like the BoxViews, it has no notifying property below.
        /// </summary>
        private CarouselView.FormsPlugin.Abstractions.CarouselViewControl _previewExpandImage;
        /// <summary>
        /// These doubles start at 0.0 and have no property below. Being doubles, a division by one
        /// of them while it is still zero yields infinity or NaN rather than throwing.
        /// </summary>
        private double _screenH, _screenW, _usableScreenHeight, _usableScreenWidth;
        /// <summary>
        /// The ScrollView field is spelled _scorllWholeLayout. It starts null and no property below
        /// exposes it.
        /// </summary>
        private ScrollView _scorllWholeLayout;
        /// <summary>
        /// Every property below follows one pattern: compare with the stored element, store the new
        /// one, then notify. This note and the next three apply to all of them. Later notes only
        /// cover what differs by name or type. The setter accepts any StackLayout or a subclass of
        /// it, and it accepts null, which is stored and announced like any other change.
        /// </summary>
        public StackLayout DoorModelLayout
        {
            // Reading DoorModelLayout before any assignment returns null, because the getter
            // returns the field as is and creates nothing lazily.
            get { return _doorModelLayout; }
            set
            {
                // The static object.Equals is used, so a null on either side never throws. Null
                // replaced by null counts as equal and returns early. Null replaced by an element,
                // or an element by null, counts as a change. A value that is equal by the
                // element's own Equals also returns here, so assigning the same element again
                // raises no notification.
                if (object.Equals(_doorModelLayout, value))
                    return;
                // The field is stored before notifying. A listener that reads DoorModelLayout
                // inside its handler therefore gets the new element, not the one it replaced.
                _doorModelLayout = value;
                // The notified name is a string literal and must match the property name letter
                // for letter. If the property is renamed and this string is not, a listener or
                // binding that filters on "DoorModelLayout" stops reacting.
                OnPropertyChanged("DoorModelLayout");
            }

        }

        /// <summary>
        /// PropertyRights and PropertyRightsName are filled one at a time. Replacing both raises
        /// "PropertyRights" and then "PropertyRightsName", in the order the two assignments are
        /// written.
        /// </summary>
        public Label PropertyRights
        {
            get { return _propertyRights; }
            set
            {
                // Suppose a listener reassigns PropertyRights from inside its own handler. If it
                // assigns the value just stored, the setter returns here, which keeps the setter
                // and the handler from calling each other without end.
                if (object.Equals(_propertyRights, value))
                    return;
                _propertyRights = value;
                OnPropertyChanged("PropertyRights");
            }

        }
        /// <summary>
        /// PropertyRightsName holds a Label, so assigning a string does not compile. Any text shown
        /// comes from the Label this property refers to.
        /// </summary>
        public Label PropertyRightsName
        {
            get { return _propertyRightsName; }
            set
            {
                if (object.Equals(_propertyRightsName, value))
                    return;
                _propertyRightsName = value;
                OnPropertyChanged("PropertyRightsName");
            }

        }

        /// <summary>
        /// ArchitectureType and ArchitectureTypeName pair up the same way PropertyRights does.
        /// Replacing one leaves the other's field and its listeners untouched.
        /// </summary>
        public Label ArchitectureType
        {
            get { return _architectureType; }
            set
            {
                // For example, with the field at null and a Label L assigned, the comparison is
                // false, so L is stored and "ArchitectureType" is raised. Assigning L a second
                // time compares true and returns with nothing raised.
                if (object.Equals(_architectureType, value))
                    return;
                _architectureType = value;
                OnPropertyChanged("ArchitectureType");
            }

        }
        public Label ArchitectureTypeName
        {
            get { return _architectureTypeName; }
            set
            {
                if (object.Equals(_architectureTypeName, value))
                    return;
                _architectureTypeName = value;
                OnPropertyChanged("ArchitectureTypeName");
            }

        }
        /// <summary>
        /// Replacing PropertyNatureLayout changes only this field. The Label fields above still
        /// hold their earlier references, whatever layout those Labels sit in.
        /// </summary>
        public StackLayout PropertyNatureLayout
        {
            get { return _propertyNatureLayout; }
            set
            {
                if (object.Equals(_propertyNatureLayout, value))
                    return;
                _propertyNatureLayout = value;
                OnPropertyChanged("PropertyNatureLayout");
            }

        }

        /// <summary>
        /// Reward, RewardName, RewardOutTime and RewardOutTimeName are four independent Label
        /// properties. Replacing one never refreshes the other three for their listeners.
        /// </summary>
        public Label Reward
        {
            get { return _reward; }
            set
            {
                if (object.Equals(_reward, value))
                    return;
                _reward = value;
                OnPropertyChanged("Reward");
            }

        }

        public Label RewardName
        {
            get { return _rewardName; }
            set
            {
                if (object.Equals(_rewardName, value))
                    return;
                _rewardName = value;
                OnPropertyChanged("RewardName");
            }

        }

        /// <summary>
        /// Setting the four Reward labels and RewardRewardOutLayout to new elements raises five
        /// notifications. Repeating the same five assignments raises none, because each one returns
        /// at its equality check.
        /// </summary>
        public Label RewardOutTime
        {
            get { return _rewardOutTime; }
            set
            {
                if (object.Equals(_rewardOutTime, value))
                    return;
                _rewardOutTime = value;
                OnPropertyChanged("RewardOutTime");
            }

        }
        public Label RewardOutTimeName
        {
            get { return _rewardOutTimeName; }
            set
            {
                if (object.Equals(_rewardOutTimeName, value))
                    return;
                _rewardOutTimeName = value;
                OnPropertyChanged("RewardOutTimeName");
            }

        }

        /// <summary>
        /// The notified string repeats "Reward" exactly as the property name does. A listener has
        /// to use "RewardRewardOutLayout" verbatim, because "RewardOutLayout" does not match.
        /// </summary>
        public StackLayout RewardRewardOutLayout
        {
            get { return _rewardRewardOutLayout; }
            set
            {
                if (object.Equals(_rewardRewardOutLayout, value))
                    return;
                _rewardRewardOutLayout = value;
                OnPropertyChanged("RewardRewardOutLayout");
            }

        }

        /// <summary>
        /// The spelling "Lable" is part of the notified name. Anything listening for this property
        /// must use "SubwayNearLable". The same holds for CarportLable, SchoolNearLable,
        /// LableLayout, aLable and bLable.
        /// </summary>
        public Label SubwayNearLable
        {
            get { return _subwayNearLable; }
            set
            {
                if (object.Equals(_subwayNearLable, value))
                    return;
                _subwayNearLable = value;
                OnPropertyChanged("SubwayNearLable");
            }

        }
        /// <summary>
        /// The Label, its Layout and its Line are three separate properties, each with its own
        /// field and notified name. Replacing SubwayNearLable does not notify listeners of
        /// SubwayNearLableLayout or SubwayNearLableLine. The Carport, SchoolNear and FourthLabel
        /// groups below work the same way.
        /// </summary>
        public StackLayout SubwayNearLableLayout
        {
            get { return _subwayNearLableLayout; }
            set
            {
                if (object.Equals(_subwayNearLableLayout, value))
                    return;
                _subwayNearLableLayout = value;
                OnPropertyChanged("SubwayNearLableLayout");
            }

        }

        /// <summary>
        /// SubwayNearLableLine is typed StackLayout, as are CarportLableLine, SchoolNearLableLine
        /// and FourthLabelLine. A BoxView cannot be assigned to any of them.
        /// </summary>
        public StackLayout SubwayNearLableLine
        {
            get { return _subwayNearLableLine; }
            set
            {
                if (object.Equals(_subwayNearLableLine, value))
                    return;
                _subwayNearLableLine = value;
                OnPropertyChanged("SubwayNearLableLine");
            }

        }

        /// <summary>
        /// CarportLable raises "CarportLable" only. Assigning it leaves CarportLableLayout and
        /// CarportLableLine unchanged and their listeners unnotified.
        /// </summary>
        public Label CarportLable
        {
            get { return _carportLable; }
            set
            {
                if (object.Equals(_carportLable, value))
                    return;
                _carportLable = value;
                OnPropertyChanged("CarportLable");
            }

        }
        public StackLayout CarportLableLayout
        {
            get { return _carportLableLayout; }
            set
            {
                if (object.Equals(_carportLableLayout, value))
                    return;
                _carportLableLayout = value;
                OnPropertyChanged("CarportLableLayout");
            }

        }

        public StackLayout CarportLableLine
        {
            get { return _carportLableLine; }
            set
            {
                if (object.Equals(_carportLableLine, value))
                    return;
                _carportLableLine = value;
                OnPropertyChanged("CarportLableLine");
            }

        }


        /// <summary>
        /// Setting SchoolNearLable from null to a Label raises "SchoolNearLable" once. Setting it
        /// back to null raises it again, because a change to null counts like any other change.
        /// </summary>
        public Label SchoolNearLable
        {
            get { return _schoolNearLable; }
            set
            {
                if (object.Equals(_schoolNearLable, value))
                    return;
                _schoolNearLable = value;
                OnPropertyChanged("SchoolNearLable");
            }

        }

        public StackLayout SchoolNearLableLayout
        {
            get { return _schoolNearLableLayout; }
            set
            {
                if (object.Equals(_schoolNearLableLayout, value))
                    return;
                _schoolNearLableLayout = value;
                OnPropertyChanged("SchoolNearLableLayout");
            }

        }

        public StackLayout SchoolNearLableLine
        {
            get { return _schoolNearLableLine; }
            set
            {
                if (object.Equals(_schoolNearLableLine, value))
                    return;
                _schoolNearLableLine = value;
                OnPropertyChanged("SchoolNearLableLine");
            }

        }
        /// <summary>
        /// FourthLabel is spelled "Label", unlike the three "Lable" groups before it. A listener
        /// that builds names by pattern from those groups will miss "FourthLabel",
        /// "FourthLabelLayout" and "FourthLabelLine".
        /// </summary>
        public Label FourthLabel
        {
            get { return _fourthLabel; }
            set
            {
                if (object.Equals(_fourthLabel, value))
                    return;
                _fourthLabel = value;
                OnPropertyChanged("FourthLabel");
            }

        }

        public StackLayout FourthLabelLayout
        {
            get { return _fourthLabelLayout; }
            set
            {
                if (object.Equals(_fourthLabelLayout, value))
                    return;
                _fourthLabelLayout = value;
                OnPropertyChanged("FourthLabelLayout");
            }

        }


        public StackLayout FourthLabelLine
        {
            get { return _fourthLabelLine; }
            set
            {
                if (object.Equals(_fourthLabelLine, value))
                    return;
                _fourthLabelLine = value;
                OnPropertyChanged("FourthLabelLine");
            }

        }


        /// <summary>
        /// LableLayout has no prefix and is a separate property from the four prefixed
        /// ...LableLayout or ...LabelLayout properties. Setting it announces "LableLayout" only.
        /// </summary>
        public StackLayout LableLayout
        {
            get { return _lableLayout; }
            set
            {
                if (object.Equals(_lableLayout, value))
                    return;
                _lableLayout = value;
                OnPropertyChanged("LableLayout");
            }

        }

        /// <summary>
        /// DoorModelNumber holds a Label, not a numeric type, so assigning an int does not compile.
        /// </summary>
        public Label DoorModelNumber
        {
            get { return _doorModelNumber; }
            set
            {
                if (object.Equals(_doorModelNumber, value))
                    return;
                _doorModelNumber = value;
                OnPropertyChanged("DoorModelNumber");
            }

        }


        /// <summary>
        /// The notified name is exactly "All". A handler that switches on property names must keep
        /// it apart from AllContext, which raises "AllContext" and holds an Image rather than a
        /// Label.
        /// </summary>
        public Label All
        {
            get { return _all; }
            set
            {
                if (object.Equals(_all, value))
                    return;
                _all = value;
                OnPropertyChanged("All");
            }

        }


        /// <summary>
        /// DorrModeImage and DorrModeLayout are separate from DoorModelLayout above. Each has its
        /// own field and raises its own name, so setting one never notifies listeners of the other.
        /// </summary>
        public Image DorrModeImage
        {
            get { return _dorrModeImage; }
            set
            {
                if (object.Equals(_dorrModeImage, value))
                    return;
                _dorrModeImage = value;
                OnPropertyChanged("DorrModeImage");
            }

        }

        /// <summary>
        /// DorrModeLayout raises "DorrModeLayout", which differs from "DoorModelLayout" by two
        /// letters. A handler switching on names needs both exact strings to tell them apart.
        /// </summary>
        public StackLayout DorrModeLayout
        {
            get { return _dorrModeLayout; }
            set
            {
                if (object.Equals(_dorrModeLayout, value))
                    return;
                _dorrModeLayout = value;
                OnPropertyChanged("DorrModeLayout");
            }

        }
       
        /// <summary>
        /// Image_a comes with Image_aGrid and Image_a_Layout, and Image_b has the same two
        /// companions. All six raise separate names, so replacing only the Image leaves listeners
        /// of its Grid and StackLayout unnotified.
        /// </summary>
        public Image Image_a
        {
            get { return _image_a; }
            set
            {
                if (object.Equals(_image_a, value))
                    return;
                _image_a = value;
                OnPropertyChanged("Image_a");
            }

        }
        /// <summary>
        /// Image_aGrid is typed Grid, so a StackLayout cannot be assigned here, even though its
        /// companion Image_a_Layout takes one.
        /// </summary>
        public Grid Image_aGrid
        {
            get { return _image_aGrid; }
            set
            {
                if (object.Equals(_image_aGrid, value))
                    return;
                _image_aGrid = value;
                OnPropertyChanged("Image_aGrid");
            }

        }

        /// <summary>
        /// The notified name "aLable" begins in lowercase. Under an ordinal comparison, a listener
        /// that checks for "ALable" does not match it.
        /// </summary>
        public Label aLable
        {
            get { return _aLable; }
            set
            {
                if (object.Equals(_aLable, value))
                    return;
                _aLable = value;
                OnPropertyChanged("aLable");
            }

        }


        /// <summary>
        /// bLable mirrors aLable. Its name also starts lowercase, and assigning it raises "bLable"
        /// alone.
        /// </summary>
        public Label bLable
        {
            get { return _bLable; }
            set
            {
                if (object.Equals(_bLable, value))
                    return;
                _bLable = value;
                OnPropertyChanged("bLable");
            }

        }


        /// <summary>
        /// Image_a_Layout is a StackLayout property and raises "Image_a_Layout", with an underscore
        /// before "Layout". By contrast, "Image_aGrid" has no underscore before "Grid".
        /// </summary>
        public StackLayout Image_a_Layout
        {
            get { return _image_a_Layout; }
            set
            {
                if (object.Equals(_image_a_Layout, value))
                    return;
                _image_a_Layout = value;
                OnPropertyChanged("Image_a_Layout");
            }

        }
        public Image Image_b
        {
            get { return _image_b; }
            set
            {
                if (object.Equals(_image_b, value))
                    return;
                _image_b = value;
                OnPropertyChanged("Image_b");
            }

        }
        public Grid Image_bGrid
        {
            get { return _image_bGrid; }
            set
            {
                if (object.Equals(_image_bGrid, value))
                    return;
                _image_bGrid = value;
                OnPropertyChanged("Image_bGrid");
            }

        }
        public StackLayout Image_b_Layout
        {
            get { return _image_b_Layout; }
            set
            {
                if (object.Equals(_image_b_Layout, value))
                    return;
                _image_b_Layout = value;
                OnPropertyChanged("Image_b_Layout");
            }

        }

        /// <summary>
        /// ImageLayout has its own field, separate from Image_a_Layout and Image_b_Layout.
        /// Replacing it does not reannounce either of those.
        /// </summary>
        public StackLayout ImageLayout
        {
            get { return _imageLayout; }
            set
            {
                if (object.Equals(_imageLayout, value))
                    return;
                _imageLayout = value;
                OnPropertyChanged("ImageLayout");
            }

        }


        /// <summary>
        /// The A and B door-mode properties come in parallel sets: the Label, its State, its
        /// Layout, its Name, its Number and its N Layout. Every one of them notifies only its own
        /// name. Updating side A therefore raises nothing for side B, and each member of a set has
        /// to be assigned on its own.
        /// </summary>
        public Label DorrMode_A
        {
            get { return _dorrMode_A; }
            set
            {
                if (object.Equals(_dorrMode_A, value))
                    return;
                _dorrMode_A = value;
                OnPropertyChanged("DorrMode_A");
            }

        }
        public Label DorrMode_AState
        {
            get { return _dorrMode_AState; }
            set
            {
                if (object.Equals(_dorrMode_AState, value))
                    return;
                _dorrMode_AState = value;
                OnPropertyChanged("DorrMode_AState");
            }

        }
        /// <summary>
        /// DorrModeLayout_A puts the side letter after "Layout", while DorrMode_ANLayout puts it
        /// before. Each notified string has to be copied exactly as written.
        /// </summary>
        public StackLayout DorrModeLayout_A
        {
            get { return _dorrModeLayout_A; }
            set
            {
                if (object.Equals(_dorrModeLayout_A, value))
                    return;
                _dorrModeLayout_A = value;
                OnPropertyChanged("DorrModeLayout_A");
            }

        }

        /// <summary>
        /// DorrMode_B is the side-B counterpart of DorrMode_A. Assigning the same Label to both
        /// sides stores it in two fields and raises two separate notifications.
        /// </summary>
        public Label DorrMode_B
        {
            get { return _dorrMode_B; }
            set
            {
                if (object.Equals(_dorrMode_B, value))
                    return;
                _dorrMode_B = value;
                OnPropertyChanged("DorrMode_B");
            }

        }
        public Label DorrMode_BState
        {
            get { return _dorrMode_BState; }
            set
            {
                if (object.Equals(_dorrMode_BState, value))
                    return;
                _dorrMode_BState = value;
                OnPropertyChanged("DorrMode_BState");
            }

        }
        public StackLayout DorrModeLayout_B
        {
            get { return _dorrModeLayout_B; }
            set
            {
                if (object.Equals(_dorrModeLayout_B, value))
                    return;
                _dorrModeLayout_B = value;
                OnPropertyChanged("DorrModeLayout_B");
            }

        }

        /// <summary>
        /// DorrMode_A_BLayout and DorrMode_A_BNameLayout are different properties with different
        /// fields. Assigning one does not change or announce the other.
        /// </summary>
        public StackLayout DorrMode_A_BLayout
        {
            get { return _dorrMode_A_BLayout; }
            set
            {
                if (object.Equals(_dorrMode_A_BLayout, value))
                    return;
                _dorrMode_A_BLayout = value;
                OnPropertyChanged("DorrMode_A_BLayout");
            }

        }

        /// <summary>
        /// DorrMode_AName and DorrMode_ANumber are two Labels with their own fields. Filling side
        /// A's name and number takes two assignments and raises two notifications.
        /// </summary>
        public Label DorrMode_AName
        {
            get { return _dorrMode_AName; }
            set
            {
                if (object.Equals(_dorrMode_AName, value))
                    return;
                _dorrMode_AName = value;
                OnPropertyChanged("DorrMode_AName");
            }

        }

        public Label DorrMode_ANumber
        {
            get { return _dorrMode_ANumber; }
            set
            {
                if (object.Equals(_dorrMode_ANumber, value))
                    return;
                _dorrMode_ANumber = value;
                OnPropertyChanged("DorrMode_ANumber");
            }

        }

        /// <summary>
        /// DorrMode_ANLayout is a StackLayout that is independent of DorrMode_AName and
        /// DorrMode_ANumber. Replacing it does not reassign or announce those Labels.
        /// </summary>
        public StackLayout DorrMode_ANLayout
        {
            get { return _dorrMode_ANLayout; }
            set
            {
                if (object.Equals(_dorrMode_ANLayout, value))
                    return;
                _dorrMode_ANLayout = value;
                OnPropertyChanged("DorrMode_ANLayout");
            }

        }
        /// <summary>
        /// DorrMode_BName mirrors DorrMode_AName for side B and raises only "DorrMode_BName".
        /// </summary>
        public Label DorrMode_BName
        {
            get { return _dorrMode_BName; }
            set
            {
                if (object.Equals(_dorrMode_BName, value))
                    return;
                _dorrMode_BName = value;
                OnPropertyChanged("DorrMode_BName");
            }

        }

        public Label DorrMode_BNumber
        {
            get { return _dorrMode_BNumber; }
            set
            {
                if (object.Equals(_dorrMode_BNumber, value))
                    return;
                _dorrMode_BNumber = value;
                OnPropertyChanged("DorrMode_BNumber");
            }

        }

        /// <summary>
        /// DorrMode_BNLayout is the side-B counterpart of DorrMode_ANLayout, with its own field and
        /// name.
        /// </summary>
        public StackLayout DorrMode_BNLayout
        {
            get { return _dorrMode_BNLayout; }
            set
            {
                if (object.Equals(_dorrMode_BNLayout, value))
                    return;
                _dorrMode_BNLayout = value;
                OnPropertyChanged("DorrMode_BNLayout");
            }

        }

        /// <summary>
        /// DorrMode_A_BNameLayout raises only its own name. Listeners of DorrMode_ANLayout and
        /// DorrMode_BNLayout are not told when it changes.
        /// </summary>
        public StackLayout DorrMode_A_BNameLayout
        {
            get { return _dorrMode_A_BNameLayout; }
            set
            {
                if (object.Equals(_dorrMode_A_BNameLayout, value))
                    return;
                _dorrMode_A_BNameLayout = value;
                OnPropertyChanged("DorrMode_A_BNameLayout");
            }

        }

        /// <summary>
        /// PropertyDescription and PropertyDescriptionContext are two Label properties. Replacing
        /// one leaves the other's stored reference unchanged.
        /// </summary>
        public Label PropertyDescription
        {
            get { return _propertyDescription; }
            set
            {
                if (object.Equals(_propertyDescription, value))
                    return;
                _propertyDescription = value;
                OnPropertyChanged("PropertyDescription");
            }

        }

        /// <summary>
        /// The notified name is "PropertyDescriptionContext", with "Context" and not "Content". A
        /// listener has to match that spelling.
        /// </summary>
        public Label PropertyDescriptionContext
        {
            get { return _propertyDescriptionContext; }
            set
            {
                if (object.Equals(_propertyDescriptionContext, value))
                    return;
                _propertyDescriptionContext = value;
                OnPropertyChanged("PropertyDescriptionContext");
            }

        }
        
        /// <summary>
        /// AllContext is typed as Image, unlike All, which is a Label. Assigning a Label here does
        /// not compile.
        /// </summary>
        public Image AllContext
        {
            get { return _allContext; }
            set
            {
                if (object.Equals(_allContext, value))
                    return;
                _allContext = value;
                OnPropertyChanged("AllContext");
            }

        }
        /// <summary>
        /// PropertyDescriptionLayout is announced apart from the two Labels and AllContext. Each of
        /// the four needs its own assignment to notify.
        /// </summary>
        public StackLayout PropertyDescriptionLayout
        {
            get { return _propertyDescriptionLayout; }
            set
            {
                if (object.Equals(_propertyDescriptionLayout, value))
                    return;
                _propertyDescriptionLayout = value;
                OnPropertyChanged("PropertyDescriptionLayout");
            }

        }

        /// <summary>
        /// CommunityProfile pairs with GoCommunityProfile and CommunityProfileLayout. Updating the
        /// group raises up to three notifications, one for each member actually changed.
        /// </summary>
        public Label CommunityProfile
        {
            get { return _communityProfile; }
            set
            {
                if (object.Equals(_communityProfile, value))
                    return;
                _communityProfile = value;
                OnPropertyChanged("CommunityProfile");
            }

        }

        /// <summary>
        /// GoCommunityProfile and GoProjectIntroduction are Image properties. Label and Image both
        /// carry the same compare, store and notify logic, but only the property that was assigned
        /// is announced.
        /// </summary>
        public Image GoCommunityProfile
        {
            get { return _goCommunityProfile; }
            set
            {
                if (object.Equals(_goCommunityProfile, value))
                    return;
                _goCommunityProfile = value;
                OnPropertyChanged("GoCommunityProfile");
            }

        }

        /// <summary>
        /// CommunityProfileLayout raises only "CommunityProfileLayout". Swapping it keeps the same
        /// Label and Image references in the two fields above.
        /// </summary>
        public StackLayout CommunityProfileLayout
        {
            get { return _communityProfileLayout; }
            set
            {
                if (object.Equals(_communityProfileLayout, value))
                    return;
                _communityProfileLayout = value;
                OnPropertyChanged("CommunityProfileLayout");
            }

        }

        /// <summary>
        /// ProjectIntroduction begins a group of three that follows the CommunityProfile pattern: a
        /// Label, an Image and a StackLayout, each notified on its own.
        /// </summary>
        public Label ProjectIntroduction
        {
            get { return _projectIntroduction; }
            set
            {
                if (object.Equals(_projectIntroduction, value))
                    return;
                _projectIntroduction = value;
                OnPropertyChanged("ProjectIntroduction");
            }

        }
        public Image GoProjectIntroduction
        {
            get { return _goProjectIntroduction; }
            set
            {
                if (object.Equals(_goProjectIntroduction, value))
                    return;
                _goProjectIntroduction = value;
                OnPropertyChanged("GoProjectIntroduction");
            }

        }
        /// <summary>
        /// Assigning ProjectIntroductionLayout does not touch the ProjectIntroduction or
        /// GoProjectIntroduction fields.
        /// </summary>
        public StackLayout ProjectIntroductionLayout
        {
            get { return _projectIntroductionLayout; }
            set
            {
                if (object.Equals(_projectIntroductionLayout, value))
                    return;
                _projectIntroductionLayout = value;
                OnPropertyChanged("ProjectIntroductionLayout");
            }

        }

        /// <summary>
        /// BouncedTitle is a Label, and BouncedTitleLayout below is its StackLayout. Each one
        /// changes and notifies only through its own setter.
        /// </summary>
        public Label BouncedTitle
        {
            get { return _bouncedTitle; }
            set
            {
                if (object.Equals(_bouncedTitle, value))
                    return;
                _bouncedTitle = value;
                OnPropertyChanged("BouncedTitle");
            }

        }

        public StackLayout BouncedTitleLayout
        {
            get { return _bouncedTitleLayout; }
            set
            {
                if (object.Equals(_bouncedTitleLayout, value))
                    return;
                _bouncedTitleLayout = value;
                OnPropertyChanged("BouncedTitleLayout");
            }

        }

        /// <summary>
        /// MessageOne, MessageTwo and MessageThree are three separate Label properties. Replacing
        /// all three raises three notifications, in assignment order.
        /// </summary>
        public Label MessageOne
        {
            get { return _messageOne; }
            set
            {
                if (object.Equals(_messageOne, value))
                    return;
                _messageOne = value;
                OnPropertyChanged("MessageOne");
            }

        }

        public Label MessageTwo
        {
            get { return _messageTwo; }
            set
            {
                if (object.Equals(_messageTwo, value))
                    return;
                _messageTwo = value;
                OnPropertyChanged("MessageTwo");
            }

        }
        
        /// <summary>
        /// MessageThree raises "MessageThree". Reassigning MessageOne or MessageTwo does not touch
        /// this field.
        /// </summary>
        public Label MessageThree
        {
            get { return _messageThree; }
            set
            {
                if (object.Equals(_messageThree, value))
                    return;
                _messageThree = value;
                OnPropertyChanged("MessageThree");
            }

        }
        /// <summary>
        /// ConfirmBtn and CancelBtn are typed as Label, not Button. Assigning a Button here does
        /// not compile, and because Label has no Clicked event, taps on it are not raised as
        /// clicks.
        /// </summary>
        public Label ConfirmBtn
        {
            get { return _confirmBtn; }
            set
            {
                if (object.Equals(_confirmBtn, value))
                    return;
                _confirmBtn = value;
                OnPropertyChanged("ConfirmBtn");
            }

        }

        /// <summary>
        /// CancelBtn, like ConfirmBtn, holds a Label. Its setter only stores the Label and
        /// notifies.
        /// </summary>
        public Label CancelBtn
        {
            get { return _cancelBtn; }
            set
            {
                if (object.Equals(_cancelBtn, value))
                    return;
                _cancelBtn = value;
                OnPropertyChanged("CancelBtn");
            }

        }

        /// <summary>
        /// BtnLayout raises only "BtnLayout". Replacing it leaves the ConfirmBtn and CancelBtn
        /// fields pointing at the same Labels as before.
        /// </summary>
        public StackLayout BtnLayout
        {
            get { return _btnLayout; }
            set
            {
                if (object.Equals(_btnLayout, value))
                    return;
                _btnLayout = value;
                OnPropertyChanged("BtnLayout");
            }

        }

        /// <summary>
        /// BouncedLayout, BtnLayout, BouncedTitleLayout and AshesShadow are independent StackLayout
        /// properties. Setting an outer one does not re-announce the inner ones.
        /// </summary>
        public StackLayout BouncedLayout
        {
            get { return _bouncedLayout; }
            set
            {
                if (object.Equals(_bouncedLayout, value))
                    return;
                _bouncedLayout = value;
                OnPropertyChanged("BouncedLayout");
            }

        }

        /// <summary>
        /// AshesShadow is a StackLayout property with its own field. Setting it does not notify
        /// BouncedLayout listeners, and setting BouncedLayout does not notify AshesShadow
        /// listeners.
        /// </summary>
        public StackLayout AshesShadow
        {
            get { return _ashesShadow; }
            set
            {
                if (object.Equals(_ashesShadow, value))
                    return;
                _ashesShadow = value;
                OnPropertyChanged("AshesShadow");
            }

        }

        /// <summary>
        /// HousingDetails is an Image, while HousingDetailsLabel is a Label. HousingDetailsLayout,
        /// HousingDetailsLabelLayout and HImageAndLabelLayout are three more separate StackLayout
        /// properties, each announced only under its own name.
        /// </summary>
        public Image HousingDetails
        {
            get { return _housingDetails; }
            set
            {
                if (object.Equals(_housingDetails, value))
                    return;
                _housingDetails = value;
                OnPropertyChanged("HousingDetails");
            }

        }
        /// <summary>
        /// HousingDetailsLayout raises only its own name. Its companions HousingDetails and
        /// HousingDetailsLabel keep their stored references.
        /// </summary>
        public StackLayout HousingDetailsLayout
        {
            get { return _housingDetailsLayout; }
            set
            {
                if (object.Equals(_housingDetailsLayout, value))
                    return;
                _housingDetailsLayout = value;
                OnPropertyChanged("HousingDetailsLayout");
            }

        }

        /// <summary>
        /// HousingDetailsLabel is a Label, while HousingDetails is an Image. Assigning one type to
        /// the other's property does not compile.
        /// </summary>
        public Label HousingDetailsLabel
        {
            get { return _housingDetailsLabel; }
            set
            {
                if (object.Equals(_housingDetailsLabel, value))
                    return;
                _housingDetailsLabel = value;
                OnPropertyChanged("HousingDetailsLabel");
            }

        }
        /// <summary>
        /// HousingDetailsLabelLayout and HImageAndLabelLayout are two more StackLayouts, each with
        /// its own field and name.
        /// </summary>
        public StackLayout HousingDetailsLabelLayout
        {
            get { return _housingDetailsLabelLayout; }
            set
            {
                if (object.Equals(_housingDetailsLabelLayout, value))
                    return;
                _housingDetailsLabelLayout = value;
                OnPropertyChanged("HousingDetailsLabelLayout");
            }

        }

        public StackLayout HImageAndLabelLayout
        {
            get { return _hImageAndLabelLayout; }
            set
            {
                if (object.Equals(_hImageAndLabelLayout, value))
                    return;
                _hImageAndLabelLayout = value;
                OnPropertyChanged("HImageAndLabelLayout");
            }

        }

        /// <summary>
        /// Share is an Image and ShareLayout a StackLayout, each notified separately.
        /// </summary>
        public Image Share
        {
            // Share raises "Share". Its field _share sits beside _shareLabel and
            // _shareLabelLayout, which have no property and so announce nothing.
            get { return _share; }
            set
            {
                if (object.Equals(_share, value))
                    return;
                _share = value;
                OnPropertyChanged("Share");
            }

        }

        /// <summary>
        /// ShareLayout is the last property. Assigning it does not change or announce Share.
        /// </summary>
        public StackLayout ShareLayout
        {
            get { return _shareLayout; }
            set
            {
                if (object.Equals(_shareLayout, value))
                    return;
                _shareLayout = value;
                OnPropertyChanged("ShareLayout");
            }

        }
    }
}
