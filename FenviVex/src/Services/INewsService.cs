using System.Threading.Tasks;

namespace FenviVex.Services
{
    using FenviVex.Models;

    /// <summary>
    /// 新闻接口
    /// </summary>
    public interface INewsService
    {
        /// <summary>
        /// 获取新闻列表
        /// </summary>
        /// <param name="category"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        Task<NewsDataOutput> GetNews(string category, int pageIndex);
        /// <summary>
        /// Returns one article by its int id, separately from the paged GetNews list.
        /// </summary>
        Task<NewsDetail> GetNewsDetail(int id);
    }
}
