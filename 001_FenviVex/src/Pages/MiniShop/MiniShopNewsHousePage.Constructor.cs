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
            get { return dct; }
            set
            {
                // Assigning the instance already held returns early without a notification. For
                // views, which do not override Equals, this is a reference comparison.
                if (object.Equals(dct, value))
                    return;
                // Swapping a view through this setter only stores it and notifies. It does not add
                // the new view to a layout or remove the old one.
                dct = value;
                // The notification name is a literal string and must match the property name
                // exactly. Renaming the property without changing the string breaks any binding to
                // it.
                OnPropertyChanged("ShareLabel");
            }
        }

        /// <summary>
        /// 分享标签布局
        /// </summary>
        public StackLayout ShareLabelLayout
        {
            get { return dcu; }
            set
            {
                if (object.Equals(dcu, value))
                    return;
                dcu = value;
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
                return dcv;
            }
            set
            {
                if (object.Equals(dcv, value))
                {
                    return;
                }
                dcv = value;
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
                return dcw;
            }
            set
            {
                if (object.Equals(dcw, value))
                {
                    return;
                }
                dcw = value;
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
                return dcx;
            }
            set
            {
                if (object.Equals(dcx, value))
                {
                    return;
                }
                dcx = value;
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
                return dcy;
            }
            set
            {
                if (object.Equals(dcy, value))
                {
                    return;
                }
                dcy = value;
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
                return dcz;
            }
            set
            {
                if (object.Equals(dcz, value))
                {
                    return;
                }
                dcz = value;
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
                return dda;
            }
            set
            {
                if (object.Equals(dda, value))
                {
                    return;
                }
                dda = value;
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
                return ddb;
            }
            set
            {
                if (object.Equals(ddb, value))
                {
                    return;
                }
                // This grid groups the share, preview and details entries. Replacing it does not
                // move the three BoxViews or their layouts into the new grid.
                ddb = value;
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
                return ddc;
            }
            set
            {
                if (object.Equals(ddc, value))
                {
                    return;
                }
                ddc = value;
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
                return ddd;
            }
            set
            {
                if (object.Equals(ddd, value))
                {
                    return;
                }
                ddd = value;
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
                return dde;
            }
            set
            {
                if (object.Equals(dde, value))
                {
                    return;
                }
                dde = value;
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
                return ddf;
            }
            set
            {
                if (object.Equals(ddf, value))
                {
                    return;
                }
                ddf = value;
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
                return ddg;
            }
            set
            {
                if (object.Equals(ddg, value))
                {
                    return;
                }
                ddg = value;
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
                return ddh;
            }
            set
            {
                if (object.Equals(ddh, value))
                {
                    return;
                }
                ddh = value;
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
                return ddi;
            }
            set
            {
                if (object.Equals(ddi, value))
                {
                    return;
                }
                ddi = value;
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
                return ddj;
            }
            set
            {
                if (object.Equals(ddj, value))
                {
                    return;
                }
                ddj = value;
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
                return ddk;
            }
            set
            {
                if (object.Equals(ddk, value))
                {
                    return;
                }
                ddk = value;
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
                return ddl;
            }
            set
            {
                if (object.Equals(ddl, value))
                {
                    return;
                }
                ddl = value;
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
                return ddm;
            }
            set
            {
                if (object.Equals(ddm, value))
                {
                    return;
                }
                ddm = value;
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
                return ddn;
            }
            set
            {
                if (object.Equals(ddn, value))
                {
                    return;
                }
                // Cover is just another layout as far as this setter is concerned. Whether it
                // actually masks anything depends on where it sits in WholeGrid and its order
                // among the grid's children.
                ddn = value;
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
                return ddo;
            }
            set
            {
                if (object.Equals(ddo, value))
                {
                    return;
                }
                ddo = value;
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
                return ddp;
            }
            set
            {
                if (object.Equals(ddp, value))
                {
                    return;
                }
                ddp = value;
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
                return ddq;
            }
            set
            {
                if (object.Equals(ddq, value))
                {
                    return;
                }
                ddq = value;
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
                return ddr;
            }
            set
            {
                if (object.Equals(ddr, value))
                {
                    return;
                }
                // Replacing the carousel instance here does not carry over its items or current
                // position. The new control starts from whatever it was built with.
                ddr = value;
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
                return dds;
            }
            set
            {
                if (object.Equals(dds, value))
                {
                    return;
                }
                dds = value;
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
                return ddt;
            }
            set
            {
                if (object.Equals(ddt, value))
                {
                    return;
                }
                ddt = value;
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
                return ddu;
            }
            set
            {
                if (object.Equals(ddu, value))
                {
                    return;
                }
                ddu = value;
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
                return ddv;
            }
            set
            {
                if (object.Equals(ddv, value))
                {
                    return;
                }
                ddv = value;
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
                return ddw;
            }
            set
            {
                if (object.Equals(ddw, value))
                {
                    return;
                }
                ddw = value;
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
                return ddx;
            }
            set
            {
                if (object.Equals(ddx, value))
                {
                    return;
                }
                ddx = value;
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
                return ddy;
            }
            set
            {
                if (object.Equals(ddy, value))
                {
                    return;
                }
                ddy = value;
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
                return ddz;
            }
            set
            {
                // Doubles are compared with ==. Because NaN never equals itself, assigning NaN
                // raises the notification on every set, even when the value has not changed.
                if (ddz == value)
                {
                    return;
                }
                ddz = value;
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
                return dea;
            }
            set
            {
                // An exact comparison is used here. A width that differs only by a tiny rounding
                // amount still counts as a change and raises the notification.
                if (dea == value)
                {
                    return;
                }
                dea = value;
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
                return deb;
            }
            set
            {
                // _screeh is stored independently of ScreenH. Setting ScreenH later does not
                // recompute it, so the two can drift apart unless both are assigned.
                if (deb == value)
                {
                    return;
                }
                deb = value;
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
                return dec;
            }
            set
            {
                // _screew is stored independently of ScreenW. Setting ScreenW later does not
                // recompute it, so the two can drift apart unless both are assigned.
                if (dec == value)
                {
                    return;
                }
                dec = value;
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
                return ded;
            }
            set
            {
                if (object.Equals(ded, value))
                {
                    return;
                }
                // The scroll view is held separately from WholeLayout. Replacing either one does
                // not rewire the other as the scroll view's content.
                ded = value;
                OnPropertyChanged("ScorllWholeLayout");
            }
        }
        #endregion
        #endregion



        #endregion
        /// <summary>
        /// This returns null whenever BindingContext is not a MiniShopNewsHousePageModel, including
        /// before any binding context is set. Callers must check for null.
        /// </summary>
        public MiniShopNewsHousePageModel PageModel => BindingContext as MiniShopNewsHousePageModel;
        /// <summary>
        /// 新房详情页面构造函数
        /// </summary>
        public MiniShopNewsHousePage()
        {
            // Hiding the navigation bar here applies to this page only, and it takes effect only
            // when the page is shown inside a NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);
            // Only on iOS is the padding forced to zero. Other platforms keep whatever padding the
            // page already has.
            if (Device.OS == TargetPlatform.iOS)
            {
                Padding = new Thickness(0, 0, 0, 0);
            }
            // The size is read once, at construction, so the page must be created after the main
            // page has been laid out. Before layout, Xamarin.Forms reports -1 for both Height and
            // Width, and everything derived from them would be negative.
            this.ScreenH = Application.Current.MainPage.Height;
            // Rotating the device or resizing the window does not update ScreenW or ScreenH,
            // because nothing here reads the size again after construction.
            this.ScreenW = Application.Current.MainPage.Width;
            // The usable width is 30 less than the main page width. For example, 360 becomes 330.
            this._screew = this.ScreenW - 30;
            // The usable height is 45 less than the main page height. For example, 640 becomes
            // 595.
            this._screeh = (this.ScreenH) - 45;//预留出其它控件的位置                               
            BackgroundColor = Color.White;               
            // The controls must exist before SetLayouts arranges them, so this call has to stay
            // first.
            InitCtrls();//创建对象
            SetLayouts();
            // Content receives the instance WholeGrid holds at this moment. Assigning a new grid
            // to WholeGrid later only raises a change notification and does not replace what the
            // page shows.
            Content = WholeGrid;
        }
    }
}
