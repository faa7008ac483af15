using FenviVex.Helpers;

namespace FenviVex.Services
{
    /// <summary>
    /// 接口地址 (Login, Main, Me and Mortgage services)
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The API base address, same as WebApiHelper.BaseUrl (Settings.ApiUrl when set).
        /// </summary>
        public static string WebApi => WebApiHelper.BaseUrl;
    }
}
