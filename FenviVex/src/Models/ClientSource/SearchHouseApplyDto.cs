using System.Collections.Generic;

namespace FenviVex.Models.ClientSource
{
    /// <summary>
    /// Reuses ReturnDataItem, so each entry in items also carries its own returnState and errorMsg.
    /// </summary>
    public class SearchHouseApplyDto : BaseDto
    {
        /// <summary>
        /// 这个就是total 提示搜索不到结果才会显示这个字段
        /// </summary>
        public int totalCount { get; set; }
        /// <summary>
        /// 这个就是list 提示搜索不到结果才会显示这个字段
        /// 返回的数据
        /// </summary>
        public List<ReturnDataItem> items { get; set; }
        /// <summary>
        /// 小区名
        /// </summary>
        public string villageName { get; set; }
    }
}
