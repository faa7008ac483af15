namespace FenviVex.Common
{
    /// <summary>
    /// 详情页字号
    /// </summary>
    public static class FontSizeManager
    {
        /// <summary>
        /// 正文/说明文字
        /// </summary>
        public static double FONT_TEXT = 12;
        /// <summary>
        /// 信息项的值
        /// </summary>
        public static double FONT_TITLE = 14;
    }
}
