namespace FenviVex.Services
{
    /// <summary>
    /// 基础输出返回实体
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BaseOutput<T>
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
        /// 返回的数据
        /// </summary>
        public T Result { set; get; }
    }
}
