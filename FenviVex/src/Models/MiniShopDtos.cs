using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenviVex.Models
{
    /// <summary>
    /// Plain data with no change notification: values changed after the first bind do not reach the
    /// screen. Money, Price and PublishTime are preformatted strings, so no arithmetic or date
    /// sorting is possible without parsing. The three tags are fixed slots; a fourth tag has
    /// nowhere to go, and an unused slot stays null.
    /// </summary>
    public class House
    {
        /// <summary>
        /// 小区名
        /// </summary>
        public string HouseName { get; set; }
        /// <summary>
        /// 户型
        /// </summary>
        public string Layout { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public string Money { get; set; }
        /// <summary>
        /// 标签1
        /// </summary>
        public string Tag1 { get; set; }
        /// <summary>
        /// 标签2
        /// </summary>
        public string Tag2 { get; set; }
        /// <summary>
        /// 标签3
        /// </summary>
        public string Tag3 { get; set; }


        /// <summary>
        /// 类型
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public string Price { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public ImageSource HouseImage { get; set; }


        /// <summary>
        /// 发布时间
        /// </summary>
        public string PublishTime { get; set; }
    }



    /// <summary>
    /// 小店数据模型
    /// </summary>
    public class MiniShopDataModel
    {
        /// <summary>
        /// 房源类型 1 二手房; 2 商铺; 3 写字楼; 4 厂房;5 住宅新房;6 商铺新房;7 写字间新房;8 工业地产新房;
        /// </summary>
        public string sourceId { get; set; }

        /// <summary>
        /// 发布人租房/出售标题   新房时为小区名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string propertyType { get; set; }

        /// <summary>
        /// 总价
        /// </summary>
        public double totalPrice { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public double unitPrice { get; set; }

        /// <summary>
        /// 户型
        /// </summary>
        public string roomType { get; set; }

        /// <summary>
        /// 面积
        /// </summary>
        public double totalArea { get; set; }

        /// <summary>
        /// 建筑类型
        /// </summary>
        public string architectType { get; set; }

        /// <summary>
        /// 年代
        /// </summary>
        public int yearLimit { get; set; }

        /// <summary>
        /// 装修
        /// </summary>
        public string decorationType { get; set; }

        /// <summary>
        /// 朝向
        /// </summary>
        public string toward { get; set; }

        /// <summary>
        /// 楼层
        /// </summary>
        public string floor { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string saleStatus { get; set; }

        /// <summary>
        /// 图片集合
        /// </summary>
        public List<ImagesUrlType> images { get; set; }

        /// <summary>
        /// 描述标签集合
        /// </summary>
        public List<string> tags { get; set; }

        /// <summary>
        /// 小区信息
        /// </summary>
        public ProjectContent project { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string houseFrom { get; set; }

        /// <summary>
        /// 代理
        /// </summary>
        public string houseDelegate { get; set; }

        /// <summary>
        /// 商圈
        /// </summary>
        public string businessCircle { get; set; }

        /// <summary>
        /// 小区ID
        /// </summary>
        public int? communityID { get; set; }

        /// <summary>
        /// 住宅类型
        /// </summary>
        public string Industry { get; set; }

        /// <summary>
        /// 建筑类型
        /// </summary>
        public string Property { get; set; }
    }

    /// <summary>
    /// 图片类型
    /// </summary>
    public class ImagesUrlType
    {
        /// <summary>
        /// 图片Url
        /// </summary>
        public string imageUrl { get; set; }

        /// <summary>
        /// 图片类型
        /// </summary>
        public string type { get; set; }
    }

    /// <summary>
    /// 小区详情
    /// </summary>
    public class ProjectContent
    {
        /// <summary>
        /// 地址
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// 物业类型
        /// </summary>
        public string propertyType { get; set; }

        /// <summary>
        /// 户型比例
        /// </summary>
        public string roomType { get; set; }

        /// <summary>
        /// 开发商
        /// </summary>
        public string vendor { get; set; }

        /// <summary>
        /// 建筑面积
        /// </summary>
        public double? constructionArea { get; set; }

        /// <summary>
        /// 总户数
        /// </summary>
        public int? totalNumber { get; set; }

        /// <summary>
        /// 车位总数
        /// </summary>
        public int? parkingNumber { get; set; }

        /// <summary>
        /// 停车位比
        /// </summary>
        public string parkingRates { get; set; }

        /// <summary>
        /// 容积率
        /// </summary>
        public double? volumeRatio { get; set; }

        /// <summary>
        /// 物业费
        /// </summary>
        public double? propertyManagementFee { get; set; }

        /// <summary>
        /// 物业公司
        /// </summary>
        public string propertyCompany { get; set; }

        /// <summary>
        /// 装修标准
        /// </summary>
        public string decorationType { get; set; }

        /// <summary>
        /// 绿化率
        /// </summary>
        public double? greenRatio { get; set; }

        /// <summary>
        /// 所属商圈
        /// </summary>
        public string housingTypeName { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        public string Longitude { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        public string Latitude { get; set; }
    }


    /// <summary>
    /// 小店编辑列表
    /// </summary>
    public class MiniShopEdit
    {
        /// <summary>
        /// 楼盘/出售/出租标题
        /// </summary>
        public string Titlecontext { get; set; }

        /// <summary>
        /// 楼盘/出售/出租描述
        /// </summary>
        public string Describecontext { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        public int id { get; set; }


    }
}
