using System.Threading.Tasks;
using FenviVex.Models;

namespace FenviVex.Services
{
	/// <summary>
	/// 登入服务
	/// </summary>
	public interface ILoginService
	{
		/// <summary>
		/// 执行登入，获取Token
		/// </summary>
		/// <returns>The token.</returns>
		/// <param name="account">Account.</param>
		/// <param name="password">Password.</param>
		Task<UserDto> GetToken(string account, string password);
	}
}
