/*
 * Holds one row of the access-details list as display-ready strings: item name, split last-visit
 * date and time, and total visit count as text.
 */
using Xamarin.Forms;
using FenviVex.PageModels;

namespace FenviVex.PageModels.MiniShop
{
	#region 显示详情列表
	public class DetalisListValue
	{
		#region 详情Id
		public string Id { get; set; }
		#endregion

		#region 详情所要跳转名字
		public string Content { get; set; }
		#endregion

		#region 详情时间年月日
		public string TimeYMD { get; set; }
		#endregion

		#region 详情时间时分
		public string TimeHM { get; set; }
		#endregion

		#region 详情被访问数量
		public string VisitorVolumeNumber { get; set; }
		#endregion
	}
	#endregion
}
