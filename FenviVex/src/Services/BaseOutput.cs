namespace FenviVex.Services
{
    /// <summary>
    /// Non-generic form used by the POST method, which keeps the response as raw JSON text instead
    /// of a typed result.
    /// </summary>
    public class BaseOutput
    {
        /// <summary>
        /// http状态码
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// http错误信息
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// Json字符串
        /// </summary>
        public string Json { get; set; }
    }
}
