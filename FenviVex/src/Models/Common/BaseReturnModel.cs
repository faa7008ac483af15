/*
 * Generic wrapper that pairs a page code string with a typed data payload.
 */
namespace FenviVex.Models.Common
{
    public class BaseReturnModel<T>
    {
        public string PageCode { get; set; }

        public T data { get; set; }
    }
}
