namespace FenviVex.Models
{
    /// <summary>
    /// 数据模型
    /// </summary>
    public class NewFeedBackModel
    {
        /// <summary>
        /// 内容
        /// </summary>
        public string content { get; set; }

        /// <summary>
        /// 设备信息
        /// </summary>
        public string deviceInfo { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public string appVersion { get; set; }
    }
}
