/*
 * Plain data holder for a single settable string, ReturnStr.
 */
namespace FenviVex.Models
{
    public class AllReturnData
    {
        public string ReturnStr { get; set; }
    }
}
