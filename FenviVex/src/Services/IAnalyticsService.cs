using System.Collections.Generic;

namespace FenviVex.Services
{
    /// <summary>
    /// 数据分析服务
    /// </summary>
    public interface IAnalyticsService
    {
        /// <summary>
        /// 登入账号
        /// </summary>
        /// <param name="loginName"></param>
        void TrackLogin(string loginName);

        /// <summary>
        /// 退出账户
        /// </summary>
        void TrackLogout();

        /// <summary>
        /// 统计事件
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="eventArgs"></param>
        void TrackEvent(string eventId, Dictionary<string, string> eventArgs = null);

        /// <summary>
        /// 统计页面访问
        /// </summary>
        /// <param name="pageName"></param>
        void TrackAppearing(string pageName);

        /// <summary>
        /// 统计页面退出
        /// </summary>
        /// <param name="pageName"></param>
        void TrackDisAppearing(string pageName);
    }
}
