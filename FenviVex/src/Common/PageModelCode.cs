namespace FenviVex.Common
{
    /// <summary>
    /// String codes tag data passed between page models, read under the PageCodeProperty key.
    /// </summary>
    public class PageModelCode
    {
        /// <summary>
        /// PageModel间传递数据出现错误
        /// </summary>
        public const string PageCodeError = "-1";
        /// <summary>
        /// 传递数据的Key变量
        /// </summary>
        public const string PageCodeProperty = "PageCode";
  
        /// <summary>
        /// 看房记录详情页
        /// </summary>
        public const string TapLook = "1";
        /// <summary>
        /// 跟进记录详情页
        /// </summary>
        public const string FollowUp = "2";
        /// <summary>
        /// 释放时间修改页
        /// </summary>
        public const string Edit = "3";         
        
    }
}
