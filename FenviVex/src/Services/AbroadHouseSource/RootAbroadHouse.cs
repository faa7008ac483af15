using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenviVex.Models;
using Xamarin.Forms;

namespace FenviVex.Services.AbroadHouseSource
{
    /// <summary>
    /// Room type as sent by the web service; property names match its JSON keys, so renaming them
    /// breaks deserialization unless a JSON name is given.
    /// </summary>
    public class AbroadRoomTypesItem
    {
        /// <summary>
        /// 房间类型
        /// </summary>
        public string roomType { get; set; }
        /// <summary>
        /// 户型名称
        /// </summary>
        public string typeName { get; set; }
        /// <summary>
        /// 房间名称
        /// </summary>
        public string roomName { get; set; }
        /// <summary>
        /// 面积
        /// </summary>
        public int totalArea { get; set; }
        /// <summary>
        /// 房间状态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 房间细节名称
        /// </summary>
        public string roomDetail { get; set; }
        /// <summary>
        /// 方向
        /// </summary>
        public string toward { get; set; }
        /// <summary>
        /// 房间数量
        /// </summary>
        public int roomTypeNum { get; set; }
        /// <summary>
        /// 客厅数量
        /// </summary>
        public int living { get; set; }
        /// <summary>
        /// 卫生间数量
        /// </summary>
        public int bath { get; set; }
        /// <summary>
        /// Balcony count.
        /// </summary>
        public int balcony { get; set; }
        /// <summary>
        /// 总价
        /// </summary>
        public double? totalPrice { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public List<string> imageUrls { get; set; }
        public int id { get; set; }
    }
    /// <summary>
    /// One project in the hot list and in paged or search results.
    /// </summary>
    public class ItemsItem
    {
        public string name { get; set; }
        public string nationName { get; set; }
        public string propertyType { get; set; }
        public string imageUrl { get; set; }
        public List<int> areas { get; set; }
        public List<AbroadRoomTypesItem> roomTypes { get; set; }
        /// <summary>
        /// Null when the service sends no price.
        /// </summary>
        public double? minPrice { get; set; }
        public List<string> tags { get; set; }
        /// <summary>
        /// 楼盘标签 有新盘，试点
        /// </summary>
        public string status { get; set; }
        public int id { get; set; }
    }

    /// <summary>
    /// Page of projects plus the total across all pages; error fields come from BaseDto when the
    /// call fails.
    /// </summary>
    public class RootAbroadHouse : BaseDto
    {
        public int totalCount { get; set; }
        /// <summary>
        /// Null unless the response body was deserialized.
        /// </summary>
        public ObservableCollection<ItemsItem> items { get; set; }
    }


    /// <summary>
    /// Display model for one project card, filled by the app rather than read from JSON.
    /// </summary>
    public class AbroadHouseData
    {
        /// <summary>
        /// 楼盘图片
        /// </summary>
        public Uri HouseImage { get; set; }
        /// <summary>
        /// 楼盘ID
        /// </summary>
        public int HouseId { get; set; }
        /// <summary>
        /// 楼盘国家名称
        /// </summary>
        public string NationName { get; set; }
        /// <summary>
        /// 楼盘名称
        /// </summary>
        public string HouseName { get; set; }
        /// <summary>
        /// 楼盘类型
        /// </summary>
        public string HouseType { get; set; }
        /// <summary>
        /// 楼盘详情
        /// </summary>
        public string HouseDetail { get; set; }
        /// <summary>
        /// 楼盘价格
        /// </summary>
        public string HousePrice { get; set; }

        /// <summary>
        /// Price text shrinks from 16 to 12 when the price is the no-price placeholder, so the
        /// longer phrase fits.
        /// </summary>
        public double FontSize
        {
            get
            {
                double size = 16;
                // Exact string match: any other wording, even with spaces, keeps the large font
                // and the unit label.
                if (HousePrice == "暂无价格")
                {
                    size = 12;
                }

                return size;
            }
        }

        /// <summary>
        /// The unit label is hidden only for the no-price placeholder, since a unit after that text
        /// makes no sense.
        /// </summary>
        public bool IsShowUnits
        {
            get
            {
                var show = true;
                if (HousePrice == "暂无价格")
                {
                    show = false;
                }

                return show;
            }
        }

        /// <summary>
        /// 从该类型页面跳转到楼盘详情页面
        /// </summary>
        public int FromType { get; set; }
        /// <summary>
        /// 是否来自报备页面
        /// </summary>
        public bool IsFromReport { get; set; }

        /// <summary>
        /// 点击 去报备 按钮命令
        /// </summary>
        public Command ReportCommand { get; set; }
        /// <summary>
        /// 点击 楼盘详情
        /// </summary>
        public Command HouseDetailCommand { get; set; }
    }
}
