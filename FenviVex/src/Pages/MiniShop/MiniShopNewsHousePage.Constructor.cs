/*
 * Holds the controls of the new-house detail page as properties that raise change notifications,
 * and builds the page in its constructor. Each property wraps a private field. It raises
 * PropertyChanged under its own name only when the assigned value differs from the stored one, so
 * anything bound to these controls refreshes only on a real change. The constructor hides the
 * navigation bar and clears padding on iOS. It then takes a full size and a reduced size from the
 * application's main page, calls InitCtrls and then SetLayouts, and finally makes WholeGrid the
 * page content. PageModel gives the binding context typed as the page model.
 */
using System;
using CarouselView.FormsPlugin.Abstractions;
using FenviVex.Common;
using FenviVex.PageModels.MiniShop;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace FenviVex.Pages.MiniShop
{
    public partial class MiniShopNewsHousePage : BaseContentPage
    {
        #region 界面

        #region 【分享】

        /// <summary>
        /// 分享
        /// </summary>
        public Label ShareLabel
        {
            // Returns the stored label as it is; nothing is created on first read, so this is null
            // until something assigns it.
            get { return _shareLabel; }
            set
            {
                // object.Equals is true for the same reference or for two nulls, and otherwise
                // uses the instance's own Equals; assigning the label already held returns here
                // without any notification.
                if (object.Equals(_shareLabel, value))
                    return;
                // The field is written before the notification is raised, so a handler that reads
                // ShareLabel during the event already gets the new label.
                _shareLabel = value;
                // The string has to match the property name exactly, because bindings look up the
                // change by name; if the property is renamed and this string is not, bound targets
                // silently stop updating.
                OnPropertyChanged("ShareLabel");
            }
        }

        /// <summary>
        /// 分享标签布局
        /// </summary>
        public StackLayout ShareLabelLayout
        {
            get { return _shareLabelLayout; }
            set
            {
                // Same guard as ShareLabel: reassigning the held layout, or null over null,
                // returns before anything is raised.
                if (object.Equals(_shareLabelLayout, value))
                    return;
                _shareLabelLayout = value;
                // Notification name equals the property name, so a binding path of
                // ShareLabelLayout picks up the new layout.
                OnPropertyChanged("ShareLabelLayout");
            }
        }
        /// <summary>
        /// 图片和标签的布局
        /// </summary>
        public StackLayout SImageAndLabelLayout
        {
            get
            {
                return _sImageAndLabelLayout;
            }
            set
            {
                // Assigning the instance already stored ends the setter here, so no listener sees
                // a change for a no-op assignment.
                if (object.Equals(_sImageAndLabelLayout, value))
                {
                    return;
                }
                _sImageAndLabelLayout = value;
                // Raised only after the field holds the new layout.
                OnPropertyChanged("SImageAndLabelLayout");
            }
        }
        #endregion

        #region 【预览】
        /// <summary>
        /// 预览的图片
        /// </summary>
        public Image Preview
        {
            get
            {
                return _preview;
            }
            set
            {
                // Skips both the write and the event when the same image instance is assigned
                // again.
                if (object.Equals(_preview, value))
                {
                    return;
                }
                _preview = value;
                // Listeners bound to Preview are told after the field is updated, never before.
                OnPropertyChanged("Preview");
            }
        }
        /// <summary>
        /// 预览图片的布局
        /// </summary>
        public StackLayout PreviewLayout
        {
            get
            {
                return _previewLayout;
            }
            set
            {
                // Reassigning the current layout is a no-op and raises nothing.
                if (object.Equals(_previewLayout, value))
                {
                    return;
                }
                _previewLayout = value;
                OnPropertyChanged("PreviewLayout");
            }
        }
        /// <summary>
        /// 预览标签
        /// </summary>
        public Label PreviewLabel
        {
            get
            {
                return _previewLabel;
            }
            set
            {
                // Same early return: an equal value leaves the field untouched and raises no
                // event.
                if (object.Equals(_previewLabel, value))
                {
                    return;
                }
                _previewLabel = value;
                OnPropertyChanged("PreviewLabel");
            }
        }
        /// <summary>
        /// 预览标签的布局
        /// </summary>
        public StackLayout PreviewLabelLayout
        {
            get
            {
                return _previewLabelLayout;
            }
            set
            {
                // Equal value, same early return as the other control properties.
                if (object.Equals(_previewLabelLayout, value))
                {
                    return;
                }
                _previewLabelLayout = value;
                OnPropertyChanged("PreviewLabelLayout");
            }
        }
        /// <summary>
        /// 图片和标签的布局
        /// </summary>
        public StackLayout PImageAndLabelLayout
        {
            get
            {
                return _pImageAndLabelLayout;
            }
            set
            {
                // A repeated assignment of the stored layout is ignored without notification.
                if (object.Equals(_pImageAndLabelLayout, value))
                {
                    return;
                }
                _pImageAndLabelLayout = value;
                OnPropertyChanged("PImageAndLabelLayout");
            }
        }
        #endregion

        #region 【房源详情】

        /// <summary>
        /// 分享  预览   房源详情的Grid
        /// </summary>
        public Grid HousingDetailsAndShareAndPreview
        {
            get
            {
                return _housingDetailsAndShareAndPreview;
            }
            set
            {
                // Skipped when the grid already stored is assigned again; a different grid
                // replaces it and notifies under this exact property name.
                if (object.Equals(_housingDetailsAndShareAndPreview, value))
                {
                    return;
                }
                _housingDetailsAndShareAndPreview = value;
                OnPropertyChanged("HousingDetailsAndShareAndPreview");
            }
        }
        /// <summary>
        /// 分享的箱子
        /// </summary>
        public BoxView ShareBox
        {
            get
            {
                return _shareBox;
            }
            set
            {
                // No event when the same box view is assigned twice in a row.
                if (object.Equals(_shareBox, value))
                {
                    return;
                }
                _shareBox = value;
                OnPropertyChanged("ShareBox");
            }
        }
        /// <summary>
        /// 预览的箱子
        /// </summary>
        public BoxView PreviewBox
        {
            get
            {
                return _previewBox;
            }
            set
            {
                // Same guard as ShareBox; only a different instance or a change to or from null
                // gets through.
                if (object.Equals(_previewBox, value))
                {
                    return;
                }
                _previewBox = value;
                OnPropertyChanged("PreviewBox");
            }
        }
        /// <summary>
        /// 房源详情的箱子
        /// </summary>
        public BoxView DetailsBox
        {
            get
            {
                return _detailsBox;
            }
            set
            {
                // Reassigning the stored box view ends here.
                if (object.Equals(_detailsBox, value))
                {
                    return;
                }
                _detailsBox = value;
                OnPropertyChanged("DetailsBox");
            }
        }
        /// <summary>
        /// 分享 预览 房源详情的布局
        /// </summary>
        public StackLayout Share_Preview_Details
        {
            get
            {
                return _share_Preview_Details;
            }
            set
            {
                // The notification name keeps the underscores of the property name, since binding
                // paths must spell it the same way.
                if (object.Equals(_share_Preview_Details, value))
                {
                    return;
                }
                _share_Preview_Details = value;
                OnPropertyChanged("Share_Preview_Details");
            }
        }
        #endregion

        #region 【整体布局】
        /// <summary>
        /// 第一个布局 分享  预览 房源详情
        /// </summary>
        public StackLayout FirstBlock
        {
            get
            {
                return _firstBlock;
            }
            set
            {
                // An equal value returns early, so FirstBlock listeners only see real
                // replacements.
                if (object.Equals(_firstBlock, value))
                {
                    return;
                }
                _firstBlock = value;
                OnPropertyChanged("FirstBlock");
            }
        }
        /// <summary>
        /// 第二个布局 图片+标题+价格
        /// </summary>
        public StackLayout SecondBlock
        {
            get
            {
                return _secondBlock;
            }
            set
            {
                // Same early-return rule as the other block properties.
                if (object.Equals(_secondBlock, value))
                {
                    return;
                }
                _secondBlock = value;
                OnPropertyChanged("SecondBlock");
            }
        }
        /// <summary>
        /// 第三个布局 车位信息
        /// </summary>
        public StackLayout ThirdBlock
        {
            get
            {
                return _thirdBlock;
            }
            set
            {
                // Assigning the block already held changes nothing and raises nothing.
                if (object.Equals(_thirdBlock, value))
                {
                    return;
                }
                _thirdBlock = value;
                OnPropertyChanged("ThirdBlock");
            }
        }
        /// <summary>
        /// 第四个布局 价格以及得分折部分
        /// </summary>
        public StackLayout FourthBlock
        {
            get
            {
                return _fourthBlock;
            }
            set
            {
                // Early return on an equal value, as with every control property here.
                if (object.Equals(_fourthBlock, value))
                {
                    return;
                }
                _fourthBlock = value;
                OnPropertyChanged("FourthBlock");
            }
        }
        /// <summary>
        /// 第五个布局 信息每个区域内容
        /// </summary>
        public StackLayout FifthBlock
        {
            get
            {
                return _fifthBlock;
            }
            set
            {
                // No notification when the held block is assigned again.
                if (object.Equals(_fifthBlock, value))
                {
                    return;
                }
                _fifthBlock = value;
                OnPropertyChanged("FifthBlock");
            }
        }
        /// <summary>
        /// 最终整体布局
        /// </summary>
        public StackLayout WholeLayout
        {
            get
            {
                return _wholeLayout;
            }
            set
            {
                // Same guard; only a different layout instance reaches the field.
                if (object.Equals(_wholeLayout, value))
                {
                    return;
                }
                _wholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
        }
        /// <summary>
        /// 最终Grid布局
        /// </summary>
        public Grid WholeGrid
        {
            get
            {
                return _wholeGrid;
            }
            set
            {
                // Reassigning the grid already held is ignored. The constructor hands WholeGrid to
                // Content, so the value stored here at that point becomes the page body.
                if (object.Equals(_wholeGrid, value))
                {
                    return;
                }
                _wholeGrid = value;
                OnPropertyChanged("WholeGrid");
            }
        }
        /// <summary>
        /// 预览扩展表的遮罩
        /// </summary>
        public StackLayout Cover
        {
            get
            {
                return _cover;
            }
            set
            {
                // Same reference or both null returns without raising anything.
                if (object.Equals(_cover, value))
                {
                    return;
                }
                _cover = value;
                OnPropertyChanged("Cover");
            }
        }
        /// <summary>
        /// 预览扩展表中调整整齐度的玩意儿
        /// </summary>
        public StackLayout PreviewLayoutExpandLine
        {
            get
            {
                return _previewLayoutExpandLine;
            }
            set
            {
                // Early return on an equal value, matching the other layout properties.
                if (object.Equals(_previewLayoutExpandLine, value))
                {
                    return;
                }
                _previewLayoutExpandLine = value;
                OnPropertyChanged("PreviewLayoutExpandLine");
            }
        }
        /// <summary>
        /// 预览扩展表
        /// </summary>
        public StackLayout PreviewLayoutExpand
        {
            get
            {
                return _previewLayoutExpand;
            }
            set
            {
                // An unchanged layout raises no event.
                if (object.Equals(_previewLayoutExpand, value))
                {
                    return;
                }
                _previewLayoutExpand = value;
                OnPropertyChanged("PreviewLayoutExpand");
            }
        }
        /// <summary>
        /// 预览扩展表的关闭按钮
        /// </summary>
        public Label ShutDown
        {
            get
            {
                return _shutDown;
            }
            set
            {
                // Reassigning the same label is a no-op.
                if (object.Equals(_shutDown, value))
                {
                    return;
                }
                _shutDown = value;
                OnPropertyChanged("ShutDown");
            }
        }
        /// <summary>
        /// 预览扩展表的轮播图
        /// </summary>
        public CarouselViewControl PreviewExpandImage
        {
            get
            {
                return _previewExpandImage;
            }
            set
            {
                // The carousel instance is compared with object.Equals like the views above; the
                // same instance assigned again raises nothing.
                if (object.Equals(_previewExpandImage, value))
                {
                    return;
                }
                _previewExpandImage = value;
                OnPropertyChanged("PreviewExpandImage");
            }
        }
        /// <summary>
        /// 预览扩展表的户型,如果为空,便显示面积
        /// </summary>
        public Label _DoorModel
        {
            get
            {
                // The property is named _DoorModel but reads and writes _doorModelTextLabel, so
                // code using the field and code using the property reach the same label.
                return _doorModelTextLabel;
            }
            set
            {
                if (object.Equals(_doorModelTextLabel, value))
                {
                    return;
                }
                _doorModelTextLabel = value;
                // The event uses the property name _DoorModel, not the field name, because
                // bindings look up the property.
                OnPropertyChanged("_DoorModel");
            }
        }
        /// <summary>
        /// 预览扩展表的户型描述
        /// </summary>
        public Label HouseDescribe
        {
            get
            {
                return _houseDescribe;
            }
            set
            {
                if (object.Equals(_houseDescribe, value))
                {
                    return;
                }
                _houseDescribe = value;
                OnPropertyChanged("HouseDescribe");
            }
        }
        /// <summary>
        /// 预览扩展表的户型和户型描述的布局
        /// </summary>
        public StackLayout _DoorModel_HouseDescribeLayout
        {
            get
            {
                // Property and field names differ here as well: the property
                // _DoorModel_HouseDescribeLayout is backed by _doorModelHouseDescribeLayout.
                return _doorModelHouseDescribeLayout;
            }
            set
            {
                if (object.Equals(_doorModelHouseDescribeLayout, value))
                {
                    return;
                }
                _doorModelHouseDescribeLayout = value;
                OnPropertyChanged("_DoorModel_HouseDescribeLayout");
            }
        }
        /// <summary>
        /// 预览扩展表的房子状态
        /// </summary>
        public Label State
        {
            get
            {
                return _state;
            }
            set
            {
                // Same early return for an equal label.
                if (object.Equals(_state, value))
                {
                    return;
                }
                _state = value;
                OnPropertyChanged("State");
            }
        }
        /// <summary>
        /// 预览扩展表的房子朝向
        /// </summary>
        public Label Toward
        {
            get
            {
                return _toward;
            }
            set
            {
                // An equal label value returns early without notifying.
                if (object.Equals(_toward, value))
                {
                    return;
                }
                _toward = value;
                OnPropertyChanged("Toward");
            }
        }
        /// <summary>
        /// 预览扩展表的房子状态和朝向的布局
        /// </summary>
        public StackLayout State_TowardLayout
        {
            get
            {
                return _state_TowardLayout;
            }
            set
            {
                // Reassigning the held layout is skipped.
                if (object.Equals(_state_TowardLayout, value))
                {
                    return;
                }
                _state_TowardLayout = value;
                OnPropertyChanged("State_TowardLayout");
            }
        }
        /// <summary>
        /// 预览扩展表的房子户型和状态的布局
        /// </summary>
        public StackLayout State_DoorModel_Laoyout
        {
            get
            {
                return _state_DoorModel_Laoyout;
            }
            set
            {
                // Same guard; the misspelled name is used the same way in the property, the field
                // and the event string, so all three must change together.
                if (object.Equals(_state_DoorModel_Laoyout, value))
                {
                    return;
                }
                _state_DoorModel_Laoyout = value;
                OnPropertyChanged("State_DoorModel_Laoyout");
            }
        }
        #region 【页面高度】

        /// <summary>
        /// 页面高度
        /// </summary>
        public double ScreenH
        {
            get
            {
                return _screenH;
            }
            set
            {
                // Doubles are compared with exact ==, so any difference, however small, notifies;
                // NaN never equals itself, so assigning NaN raises the event every time.
                if (_screenH == value)
                {
                    return;
                }
                _screenH = value;
                OnPropertyChanged("ScreenH");
            }
        }
        /// <summary>
        /// 页面宽度
        /// </summary>
        public double ScreenW
        {
            get
            {
                return _screenW;
            }
            set
            {
                // Exact comparison as for ScreenH; an identical width raises no event.
                if (_screenW == value)
                {
                    return;
                }
                _screenW = value;
                OnPropertyChanged("ScreenW");
            }
        }
        /// <summary>
        /// 整体高度
        /// </summary>
        public double _screeh
        {
            get
            {
                // The property _screeh is backed by _usableScreenHeight and holds the reduced
                // height computed in the constructor.
                return _usableScreenHeight;
            }
            set
            {
                // Exact double comparison; only a changed value is stored and raised under the
                // name _screeh.
                if (_usableScreenHeight == value)
                {
                    return;
                }
                _usableScreenHeight = value;
                OnPropertyChanged("_screeh");
            }
        }
        /// <summary>
        /// 整体宽度
        /// </summary>
        public double _screew
        {
            get
            {
                // The property _screew is backed by _usableScreenWidth and holds the reduced width
                // computed in the constructor.
                return _usableScreenWidth;
            }
            set
            {
                if (_usableScreenWidth == value)
                {
                    return;
                }
                _usableScreenWidth = value;
                OnPropertyChanged("_screew");
            }
        }
        /// <summary>
        /// 滚动层
        /// </summary>
        public ScrollView ScorllWholeLayout
        {
            get
            {
                return _scorllWholeLayout;
            }
            set
            {
                // The scroll view is compared like the other controls; the same instance assigned
                // again raises nothing.
                if (object.Equals(_scorllWholeLayout, value))
                {
                    return;
                }
                _scorllWholeLayout = value;
                OnPropertyChanged("ScorllWholeLayout");
            }
        }
        #endregion
        #endregion



        #endregion
        /// <summary>
        /// Casts with as, so this returns null when BindingContext is unset or holds any other
        /// type; callers must check before using it.
        /// </summary>
        public MiniShopNewsHousePageModel PageModel => BindingContext as MiniShopNewsHousePageModel;
        /// <summary>
        /// 新房详情页面构造函数
        /// </summary>
        public MiniShopNewsHousePage()
        {
            // Stops a NavigationPage host from drawing its own title bar above this page's layout.
            NavigationPage.SetHasNavigationBar(this, false);
            if (Device.OS == TargetPlatform.iOS)
            {
                // On iOS every side of the padding is set to zero; other platforms keep whatever
                // padding the page already has.
                Padding = new Thickness(0, 0, 0, 0);
            }
            // Sizes come from Application.Current.MainPage, which must not be null here or the
            // constructor throws. Before an element is first laid out, Xamarin.Forms reports -1
            // for its Width and Height, and the derived sizes then come out as -31 and -46.
            this.ScreenH = Application.Current.MainPage.Height;
            this.ScreenW = Application.Current.MainPage.Width;
            // Takes 30 off the width. For example, a main page 375 wide gives 375 - 30 = 345.
            this._screew = this.ScreenW - 30;
            // Takes 45 off the height. For example, a main page 667 high gives 667 - 45 = 622
            // usable height.
            this._screeh = (this.ScreenH) - 45;//预留出其它控件的位置                               
            BackgroundColor = Color.White;               
            // ScreenH, ScreenW, _screeh and _screew are already set when InitCtrls runs, and
            // InitCtrls runs before SetLayouts.
            InitCtrls();//创建对象
            SetLayouts();
            // Content is assigned last, after both setup calls, so whatever WholeGrid holds at
            // this point becomes the page body; a null grid would leave the page empty.
            Content = WholeGrid;
        }
    }
}
