namespace FenviVex.Models
{
    /// <summary>
    /// appointmentTime is a string, so its format is up to the caller. The phone number stays text,
    /// keeping leading zeros and a plus sign.
    /// </summary>
    public class NewHouseReportModel
    {
        /// <summary>
        /// 楼盘ID
        /// </summary>
        public int projectId { get; set; }

        /// <summary>
        /// 客户标题
        /// </summary>
        public string clientTitle { get; set; }

        /// <summary>
        /// 客户姓名
        /// </summary>
        public string clientName { get; set; }

        /// <summary>
        /// 客户手机号
        /// </summary>
        public string clientPhone { get; set; }

        /// <summary>
        /// 客户预约时间
        /// </summary>
        public string appointmentTime { get; set; }

        /// <summary>
        /// 报备备注
        /// </summary>
        public string submitUserNote { get; set; }
    }
}
