using System;
using Xamarin.Forms;

namespace FenviVex.Models.ClientSource.AddClient
{
    /// <summary>
    /// One selectable property type. NextCommand is set per item, so each entry can carry its own
    /// action.
    /// </summary>
    public class BudingType
    {
        /// <summary>
        /// 房源类型
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 类型名称
        /// </summary>
        public string Type { get; set; }
        public int? UseType { get; set; }
        /// <summary>
        /// 下一步命令
        /// </summary>
        public Command NextCommand { get; set; }
    }
}
