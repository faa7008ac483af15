namespace FenviVex.Services
{
	/// <summary>
	/// 推送服务接口
	/// </summary>
	public interface IPushService
	{
		/// <summary>
		/// 注册推送服务
		/// </summary>
		void Register();

		/// <summary>
		/// 注销推送服务
		/// </summary>
		void Unregister();
	}
}
