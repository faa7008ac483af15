/*
 * A list-row model for one client: plain settable fields plus three commands set by whoever builds
 * the row, and two values computed on read.
 */
using System;
using FreshMvvm;
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.Models.ClientSource
{
    public class BuyList
    {
        public int? CustomerID { get; set; }
        public string ClientName { get; set; }
        public string ClientLevel { get; set; }
        /// <summary>
        /// Reads the same fixed UIFactory color every time, so it does not change with ClientLevel.
        /// </summary>
        public Color ClientLevelColor => UIFactory.COLOR_PRIMARY_FONTSIZE;
        public string Detail { get; set; }
        public string Address { get; set; }
        public string ClientPhone { get; set; }
        public string BringNumber { get; set; }
        public Command PhoneCommand { get; set; }
        public Command InfoCommand { get; set; }
        public Command DetailCommand { get; set; }
        public string CustomerCode { get; set; }
        private string updateTime;
        /// <summary>
        /// The setter stores the raw text, while the getter formats it through
        /// UIFactory.SetDatetime and adds a label, so reading back does not return what was
        /// assigned.
        /// </summary>
        public string UpdateTime { get => $"更新日期 : {UIFactory.SetDatetime(updateTime)}"; set => updateTime = value; }
    }
}
