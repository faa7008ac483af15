using System.Threading.Tasks;

using FenviVex.Models;

namespace FenviVex.Services
{
	/// <summary>
	/// 主页服务
	/// </summary>
	public interface IMainService
	{
		/// <summary>
		/// 获取主页刷新广告条
		/// </summary>
		/// <returns></returns>
		Task<BanneOutputDto> GetBanner();

		/// <summary>
		/// 获取广告
		/// </summary>
		/// <returns>The ad.</returns>
        Task<AdUnit> GetAd(string position);
        /// <summary>
        /// 获取未读消息数量
        /// </summary>
        /// <returns></returns>
        Task<MessageNumber> GetNewMwssageNumber();
	}
}
