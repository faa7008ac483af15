using System.Collections.Generic;
using Newtonsoft.Json;

namespace FenviVex.PageModels.ClientSource
{
    /// <summary>
    /// Search criteria for client lookup. Nullable members let a criterion stay without a value,
    /// and a null SortFlag leaves the order unspecified.
    /// </summary>
    public class ClientSearchInputDtoModel
    {
        /// <summary>
        /// 搜索条件，身份证号或姓名，手机号，如果包含数字认为按照手机号搜索
        /// </summary>
        public string Phone { get; set; }

        public string LikeCondition { get; set; }
        /// <summary>
        /// 用途，很少情况会用到
        /// </summary>
        public int? UseType { get; set; }

        /// <summary>
        /// 客源状态：7301-生效 7302-暂不生效 7303-失效
        /// </summary>
        public int? BizRealtyType { get; set; }

        /// <summary>
        /// 排序发发标识 1 升序 0 降序
        /// </summary>
        public bool? SortFlag { get; set; }

        /// <summary>
        /// 成交方式  7301-出售 7302-出售(业主独家) 7303-出租（业主独家） 7304-出租
        /// </summary>
        public List<int> listTradeType { get; set; }
    }
}
