/*
 * Request and result shapes for the custom house search. The request carries community IDs, type
 * and status filters, and either building and room IDs or typed building and room names. The
 * result wraps a count and a list of matching items.
 */
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using System.Collections.Generic;

namespace FenviVex.PageModels.ClientSource.CustomSearchHouse
{
    /// <summary>
    /// 根据小区和楼栋查询相关小区下等于该栋座的房源
    /// </summary>
    public class CustomSearchHouseRequest
    {
        public List<int> communityIDs { get; set; }
        public int realtyType { get; set; }
        public List<int> RealtyStatus { get; set; }
        public int? buildingID { get; set; }
        public int? roomID { get; set; }
        /// <summary>
        /// hotRealty and sortFlag are public fields, not properties, and default to false and true.
        /// </summary>
        public bool hotRealty = false;
        public string buildingName { get; set; }
        public bool sortFlag = true;
        public string roomName { get; set; }

        public int? tradeType { get; set; } // 0 默认值 出租 ，1 出售

    }

    /// <summary>
    /// 根据ID 精确查询
    /// </summary>
    public class CustomSearchHouseById : CustomSearchHouseRequest
    {
        /// <summary>
        /// These redeclare the base members of the same name, so a value set through this type is
        /// not seen when the object is read as CustomSearchHouseRequest.
        /// </summary>
        public int? buildingID { get; set; }
        public int? roomID { get; set; }

    }

    /// <summary>
    /// 根据buildName 模糊查询
    /// </summary>
    public class CustomSearchHouseByName : CustomSearchHouseRequest
    {

        public string buildingName { get; set; }
        public string roomName { get; set; }
    }

    /// <summary>
    /// 定制房下 ,查询符合条件的房源返回值
    /// </summary>
    public class CustomSearchHouseResult : BaseDto
    {
        public int totalCount { get; set; }

        /// <summary>
        /// The page model that consumes this result reads only items[0].
        /// </summary>
        public List<ReturnDataItem> items { get; set; }

    }
}
