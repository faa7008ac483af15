/*
 * Holds an update-check result: release version, notes and link, a force-update flag, an ID and an
 * error message.
 */
using System;

namespace FenviVex.Models.MimShopModel
{
    /// <summary>
    /// 检测是否有版本更新model
    /// </summary>
    public class CheckUpdateModel
    {
        public string ErrorMessage { get; set; }
        public string releaseVersion { get; set; }
        public string releaseNote { get; set; }
        public string releaseLink { get; set; }
        public Boolean forceUpdateNeeded { get; set; }
        public int id { get; set; }
    }
}
