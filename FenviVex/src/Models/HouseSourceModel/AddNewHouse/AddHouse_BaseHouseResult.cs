/*
 * Shapes for a location search result. SearchHouseResultDto carries a list of ReturnDataItem, and
 * each item gives community, area and district IDs with their names, an address, a lock dictionary
 * string and a pinyin name.
 */
using System.Collections.Generic;
namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    public class ReturnDataItem
    {
        //社区ID
        public int communityID { get; set; }
        //片区ID
        public int areaID { get; set; }
        //区域ID
        public int districtID { get; set; }
        public string districtName { get; set; }
        public string areaName { get; set; }
        public string communityName { get; set; }
        //地址
        public string address { get; set; }
        public string isLockDictionary { get; set; }
        public string namePinyin { get; set; }
    }

    public class SearchHouseResultDto
        :BaseDto
    {
        public List<ReturnDataItem> returnData { get; set; }
    }
}
