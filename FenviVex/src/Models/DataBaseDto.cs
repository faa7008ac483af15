/*
 * Holds the data shapes for a house search screen's filter options, a listing-detail request,
 * editable images, floor-plan groups and message lists. HouseFilter gathers one wrapper per filter
 * kind, and every wrapper except DaysToOpen holds just an items list of entries carrying an int
 * id; Types entries also nest their own price ranges, floors and areas. ImageData and
 * PageTypeGroup raise change notifications from their setters so bound views refresh, while the
 * remaining classes are plain get/set containers with no logic. Root exposes messages as an
 * observable collection of MessagesItemDto.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.ComponentModel;

namespace FenviVex.Models
{
    /// <summary>
    /// 筛选tags
    /// </summary>
    public class TagItem
    {
        public string value
        {
            get;
            set;
        }
        public string description
        {
            get;
            set;
        }
        public int id
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 筛选tags
    /// </summary>
    public class Tags
    {
        /// <summary>
        /// Like every items list in this file, it stays null until a value is assigned; nothing
        /// here creates an empty list, so code that loops over it has to handle null.
        /// </summary>
        public List<TagItem> items
        {
            get;
            set;
        }

    }

    /// <summary>
    /// 户型
    /// </summary>
    public class PriceRangesItem
    {
        /// <summary>
        /// 住宅类型 （住宅，商铺）
        /// </summary>
        public int propertyTypeId
        {
            get;
            set;
        }
        /// <summary>
        /// 面积（80-110）
        /// </summary>
        public int areaId
        {
            get;
            set;
        }
        /// <summary>
        /// 价格低端值
        /// </summary>
        public long low
        {
            // The price bounds are long rather than int, so values above int's limit of
            // 2,147,483,647 still fit.
            get;
            set;
        }
        /// <summary>
        /// 价格高端值
        /// </summary>
        public long high
        {
            get;
            set;
        }
        public int id
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 类型
    /// </summary>
    public class ItemsItem
    {
        public string name
        {
            get;
            set;
        }
        /// <summary>
        /// Each type entry carries its own price ranges, floors and areas, so these options can
        /// differ per type; HouseFilter also has top-level floors and areas that are separate
        /// objects from these.
        /// </summary>
        public List<PriceRangesItem> priceRanges
        {
            get;
            set;
        }
        public Floors floors
        {
            get;
            set;
        }
        public Areas areas
        {
            get;
            set;
        }
        public int id
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 筛选type
    /// </summary>
    public class Types
    {
        public List<ItemsItem> items
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 商圈
    /// </summary>
    public class BusinessCircleItem
    {
        public string name
        {
            get;
            set;
        }
        public int id
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 筛选商圈businessCircles
    /// </summary>
    public class BusinessCircles
    {
        public List<BusinessCircleItem> items
        {
            get;
            set;
        }
    }



    /// <summary>
    /// 年代
    /// </summary>
    public class YearItem
    {
        public int year
        {
            get;
            set;
        }
        public int id
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 筛选years
    /// </summary>
    public class Years
    {
        public List<YearItem> items
        {
            get;
            set;
        }
    }


    /// <summary>
    /// 销售状态
    /// </summary>
    public class StatusItem
    {
        public string name
        {
            get;
            set;
        }
        public int id
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 筛选status
    /// </summary>
    public class Status
    {
        public List<StatusItem> items
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 户型
    /// </summary>
    public class RoomsItem
    {
        public string name
        {
            get;
            set;
        }
        public int rooms
        {
            get;
            set;
        }
        public int id
        {
            get;
            set;
        }
    }


    /// <summary>
    /// 筛选的频道rooms
    /// </summary>
    public class Rooms
    {
        public List<RoomsItem> items
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 楼层
    /// </summary>
    public class FloorItem
    {
        public string name
        {
            get;
            set;
        }
        public int id
        {
            get;
            set;
        }
        /// <summary>
        /// 住宅类型 （住宅，商铺）
        /// </summary>
        public int propertyTypeId
        {
            get;
            set;
        }
    }


    /// <summary>
    /// 筛选的楼层Floors
    /// </summary>
    public class Floors
    {
        public List<FloorItem> items
        {
            get;
            set;
        }
    }



    /// <summary>
    /// 装修类型
    /// </summary>
    public class DecorationItem
    {
        public string name
        {
            get;
            set;
        }
        public int id
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 筛选装修类型
    /// </summary>
    public class Decorations
    {
        public List<DecorationItem> items
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 筛选daysToOpen
    /// </summary>
    public class DaysToOpen
    {
        /// <summary>
        /// Unlike the other filter wrappers, entries here are bare strings with no id or name, so a
        /// selection can only be matched by its text.
        /// </summary>
        public List<string> items
        {
            get;
            set;
        }
    }


    /// <summary>
    /// 面积
    /// </summary>
    public class AreaItem
    {
        public string name
        {
            get;
            set;
        }

        /// <summary>
        /// 低端面积
        /// </summary>
        public double? low
        {
            // Both area bounds are nullable, so an unset bound stays null instead of reading as 0;
            // for example a range with low 140 and high null can be told apart from one whose high
            // is 0.
            get;
            set;
        }

        /// <summary>
        /// 高端面积
        /// </summary>
        public double? high
        {
            get;
            set;
        }
        public int id
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable here, while FloorItem and PriceRangesItem use a plain int, so an absent type
        /// reads as null on areas but as 0 on those classes.
        /// </summary>
        public int? propertyTypeId
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 筛选Areas
    /// </summary>
    public class Areas
    {
        public List<AreaItem> items
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Aggregates the ten filter groups in one object alongside the members inherited from BaseDto;
    /// each group is a separate wrapper whose items list may be null.
    /// </summary>
    public class HouseFilter : BaseDto
    {
        public Tags tags
        {
            get;
            set;
        }
        public Types types
        {
            get;
            set;
        }
        public BusinessCircles businessCircles
        {
            get;
            set;
        }
        public Years years
        {
            get;
            set;
        }
        public Status status
        {
            get;
            set;
        }
        public Rooms rooms
        {
            get;
            set;
        }
        public Floors floors
        {
            get;
            set;
        }
        public Decorations decorations
        {
            get;
            set;
        }
        public DaysToOpen daysToOpen
        {
            get;
            set;
        }
        public Areas areas
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 房源详情请求参数
    /// </summary>
    public class HouseParm
    {
        /// <summary>
        /// 房间编号
        /// </summary>
        public int RealtyID
        {
            get;
            set;
        }
        /// <summary>
        /// 公司编号
        /// </summary>
        public string AreaCode
        {
            get;
            set;
        }
        /// <summary>
        /// 账户编号
        /// </summary>
        public int AcountID
        {
            get;
            set;
        }
        /// <summary>
        /// 交易类型
        /// </summary>
        public int TradeType
        {
            get;
            set;
        }
        /// <summary>
        /// 开始索引
        /// </summary>
        public int PageIndex
        {
            get;
            set;
        }
    }



    /// <summary>
    /// An image shown in an editable list. Each setter stores the value only when it differs and
    /// then raises PropertyChanged with the property's name, so a binding refreshes once per real
    /// change and not on repeated assignments of the same value.
    /// </summary>
    public class ImageData : INotifyPropertyChanged
    {

        /// <summary>
        /// 图片地址
        /// </summary>
        private ImageSource _source;
        public ImageSource Source
        {
            get { return this._source; }
            set
            {
                // The static object.Equals treats two nulls as equal and otherwise defers to the
                // value's own Equals, so assigning null over null raises no event.
                if (Equals(this._source, value))
                {
                    return;
                }
                this._source = value;
                this.OnPropertyChanged("Source");
            }
        }

        /// <summary>
        /// 图片的URL
        /// </summary>
        private string _imgUrl;
        public string ImgUrl
        {
            get { return this._imgUrl; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing only letter case still counts
                // as a change and raises ImgUrl.
                if (String.Equals(this._imgUrl, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._imgUrl = value;
                this.OnPropertyChanged("ImgUrl");
            }
        }

        /// <summary>
        /// 删除按钮命令
        /// </summary>
        private Command _deleteCommand;
        /// <summary>
        /// Replacing the command with a different Command instance raises DeleteCommand, so a bound
        /// delete button picks up the new one.
        /// </summary>
        public Command DeleteCommand
        {
            get { return this._deleteCommand; }
            set
            {
                if (Equals(this._deleteCommand, value))
                {
                    return;
                }
                this._deleteCommand = value;
                this.OnPropertyChanged("DeleteCommand");
            }
        }

        /// <summary>
        /// 图片Id
        /// </summary>
        private int _imageId;
        public int ImageId
        {
            get { return this._imageId; }
            set
            {
                if (this._imageId == value)
                {
                    return;
                }
                this._imageId = value;
                this.OnPropertyChanged("ImageId");
            }
        }
        /// <summary>
        /// 图片类型(户型图panorama 图directory)
        /// </summary>
        private string _imageTypeStr;
        public string ImageTypeStr
        {
            get { return this._imageTypeStr; }
            set
            {
                if (String.Equals(this._imageTypeStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._imageTypeStr = value;
                this.OnPropertyChanged("ImageTypeStr");
            }
        }

        /// <summary>
        /// 图片删除展示样式
        /// </summary>
        private bool _deleteImgVisible;
        public bool DeleteImgVisible
        {
            get { return this._deleteImgVisible; }
            set
            {
                if (this._deleteImgVisible == value)
                {
                    return;
                }
                this._deleteImgVisible = value;
                this.OnPropertyChanged("DeleteImgVisible");
            }
        }

        /// <summary>
        /// 通过图片Url 删除
        /// </summary>
        private string _imageIdByDelete;
        /// <summary>
        /// Kept as a string separate from the int ImageId; setting one never updates the other.
        /// </summary>
        public string ImageIdByDelete
        {
            get { return this._imageIdByDelete; }
            set
            {
                if (String.Equals(this._imageIdByDelete, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._imageIdByDelete = value;
                this.OnPropertyChanged("ImageIdByDelete");
            }
        }

        /// <summary>
        /// 缩略图标识
        /// </summary>
        private bool _isSuoLve;
        public bool IsSuoLve
        {
            get { return this._isSuoLve; }
            set
            {
                if (this._isSuoLve == value)
                {
                    return;
                }
                this._isSuoLve = value;
                this.OnPropertyChanged("IsSuoLve");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the handler to a local first, so a subscriber removed between the null check and
        /// the call cannot leave a null to invoke; with no subscribers nothing happens.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            var eventHandler = this.PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Pairs a position with a list of ImageData; the list is null until assigned.
    /// </summary>
    public class ImageCloud
    {
        /// <summary>
        /// 索引
        /// </summary>
        public int Index
        {
            get;
            set;
        }
        /// <summary>
        /// 图片集合
        /// </summary>
        public List<ImageData> ImageList
        {
            get;
            set;
        }
    }

    /// <summary>
    /// BannerList is a ConcurrentBag, which allows adds from several threads but keeps no order, so
    /// enumerating it does not follow insertion order.
    /// </summary>
    public class LargeImage
    {
        /// <summary>
        /// 户型图集合
        /// </summary>
        public System.Collections.Concurrent.ConcurrentBag<Banner> BannerList
        {
            get;
            set;
        }

        /// <summary>
        /// 图片是否为首次加载  （首次加载解析界面功能显示）
        /// </summary>
        public bool IsNew
        {
            get;
            set;
        }
        /// <summary>
        /// 图片类别分类
        /// </summary>
        public string currentText
        {
            get;
            set;
        }
        /// <summary>
        /// 图片类别分类
        /// </summary>
        public string currentUrl
        {
            get;
            set;
        }

        /// <summary>
        /// 图片类别数组
        /// </summary>
        public List<string> imageType
        {
            get;
            set;
        }


    }

    /// <summary>
    /// Plain floor-plan card data with no change notification, so editing a property after the card
    /// is bound raises no event for a bound view; CheckImageCommand carries the tap action.
    /// </summary>
    public class LayoutData
    {
        /// <summary>
        /// 户型图是否多个类型切换（不需要时不显示 标题版块）
        /// </summary>
        public bool isManyLable { get; set; }
        /// <summary>
        /// 图片url集合
        /// </summary>
        public List<string> imageUrls { get; set; }
        /// <summary>
        /// 第一张图片 
        /// </summary>
        public string FirstImgUrl { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 价格区间
        /// </summary>
        public string PriceStr { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// 详情
        /// </summary>
        public string Detail { get; set; }
        /// <summary>
        /// 总面积
        /// </summary>
        public string Area { get; set; }
        /// <summary>
        /// 房间数
        /// </summary>
        public int Rooms { get; set; }
        /// <summary>
        /// 厅
        /// </summary>
        public string Living { get; set; }
        /// <summary>
        /// 卫
        /// </summary>
        public string Bath { get; set; }
        /// <summary>
        /// 建筑面积
        /// </summary>
        public string TotalArea { get; set; }
        /// <summary>
        /// 朝向
        /// </summary>
        public string Toward { get; set; }

        /// <summary>
        /// 图片点击命令
        /// </summary>
        public Command CheckImageCommand { get; set; }
    }

    /// <summary>
    /// A grouped list section: it is itself an ObservableCollection of LayoutData, so adding or
    /// removing cards notifies the view, and it adds a header label and a visibility flag on top.
    /// </summary>
    public class PageTypeGroup : System.Collections.ObjectModel.ObservableCollection<LayoutData>
    {
        /// <summary>
        /// Both values are fixed at construction because the setters are private; for example new
        /// PageTypeGroup("2", true) gets FirstInitial "二居" and Visible true.
        /// </summary>
        public PageTypeGroup(string firstInitial, bool visible)
        {
            // Only the single-digit strings "0" through "9" map to a label; the match is exact, so
            // "10", " 2" or null fall to default.
            switch (firstInitial)
            {
                case "0":
                    FirstInitial = "零居";
                    break;
                case "1":
                    FirstInitial = "一居";
                    break;
                case "2":
                    FirstInitial = "二居";
                    break;
                case "3":
                    FirstInitial = "三居";
                    break;
                case "4":
                    FirstInitial = "四居";
                    break;
                case "5":
                    FirstInitial = "五居";
                    break;
                case "6":
                    FirstInitial = "六居";
                    break;
                case "7":
                    FirstInitial = "七居";
                    break;
                case "8":
                    FirstInitial = "八居";
                    break;
                case "9":
                    FirstInitial = "九居";
                    break;
                // Unmatched input leaves FirstInitial null, since no setter call is made.
                default:
                    break;
            }
            // Passing false raises nothing because _visible already starts false; passing true
            // raises Visible, though no handler can be attached yet inside the constructor.
            Visible = visible;
        }

        string _firstInitial;
        public string FirstInitial
        {
            get { return _firstInitial; }
            private set
            {
                if (string.Equals(_firstInitial, value, StringComparison.Ordinal))
                {
                    return;
                }

                _firstInitial = value;
                // Uses ObservableCollection's protected OnPropertyChanged, which raises the same
                // PropertyChanged event the collection uses for its own Count and indexer updates.
                OnPropertyChanged(new PropertyChangedEventArgs("FirstInitial"));
            }
        }

        bool _visible;
        public bool Visible
        {
            get { return _visible; }
            private set
            {
                if (_visible == value)
                    return;

                _visible = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Visible"));
            }
        }
    }





    /// <summary>
    /// 消息
    /// </summary>
    public class MessagesItemDto
    {
        /// <summary>
        /// 消息类型
        /// </summary>
        public string category { get; set; }
        /// <summary>
        /// 摘要
        /// </summary>
        public string summary { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public string time { get; set; }
        /// <summary>
        /// 是否为新消息
        /// </summary>
        public bool isNews { get; set; }
    }

    /// <summary>
    /// Same four fields as MessagesItemDto; Root's summary uses the Dto type, not this one.
    /// </summary>
    public class MessagesItem
    {
        /// <summary>
        /// 消息类型
        /// </summary>
        public string category { get; set; }
        /// <summary>
        /// 摘要
        /// </summary>
        public string summary { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public string time { get; set; }
        /// <summary>
        /// 是否为新消息
        /// </summary>
        public bool isNews { get; set; }
    }

    /// <summary>
    /// The collection is observable, so adding or removing messages after binding updates a bound
    /// list; it is null until assigned.
    /// </summary>
    public class Root
    {
        /// <summary>
        /// 消息集合
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<MessagesItemDto> summary { get; set; }
    }



}
