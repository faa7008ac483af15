/*
 * Response shape for a community search: a BaseDto subclass whose ReturnData holds one
 * CommunityOutputDto per community, each with nullable IDs and names.
 */
using System.Collections.Generic;

namespace FenviVex.Models.HouseSourceModel.SearchHouse
{
  public class CommunityListCellDataModel:BaseDto
    {
        public List<CommunityOutputDto> ReturnData { get; set; }
    }

    /// <summary>
    /// Besides its data fields it carries a Xamarin.Forms Command, which stays null after loading
    /// until code assigns it, so that a list cell bound to the item can run selection.
    /// </summary>
    public class CommunityOutputDto
    {
        //小区编号
        public int? CommunityID { get; set; }
        //区域ID
        public int? DistrictID { set; get; }
        //商圈ID
        public int? AreaID { set; get; }
        //区域名称
        public string DistrictName { set; get; }
        //商圈名称
        public string AreaName { set; get; }
        //小区名称
        public string CommunityName { set; get; }
        //小区地址
        public string Address { set; get; }
        //封盘状态
        public bool? IsLockDictionary { get; set; }
        //带搜索的拼音
        public string NamePinyin { get; set; }
        //使用年限
        public int? PropertyYears { get; set; }
        //使用年限
        public string strPropertyYears { get; set; }
        /// <summary>
        /// 选择小区命令
        /// </summary>
        public Xamarin.Forms.Command SelectedCommand { get; set; }
    }
}
