using FenviVex.Helpers;

namespace FenviVex.Services
{
    /// <summary>
    /// 接口地址 (HouseSourceService)
    /// </summary>
    public static class AppConstant
    {
        /// <summary>
        /// The API base address, same as WebApiHelper.BaseUrl (Settings.ApiUrl when set).
        /// </summary>
        public static string WebApi => WebApiHelper.BaseUrl;
    }
}
