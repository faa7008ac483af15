using System;

namespace FenviVex.Models.ClientSource
{
	/// <summary>
	/// Follow-up request. All four classification codes are nullable, so any of them may be left
	/// out of the request.
	/// </summary>
	public class AddFollowUpPostModel
	{
		/// <summary>
		/// 获取或设置 稽查来源（ 1：区域信访、2：集团信访、3：媒体曝光、4：法律诉讼、5：集团巡查）
		/// </summary>
		/// <value>The type of the audit source.</value>
		public Int32? auditSourceID { get; set; }

		/// <summary>
		/// 客户跟进登记一级分类
		/// </summary>
		/// <value>The type of the follow register.</value>
		public Int32? followRegisterType { get; set; }

		/// <summary>
		/// 获取或设置 实勘详情 交易类型（买卖、租赁）
		/// </summary>
		/// <value>The type of the trade.</value>
		public Int32? tradeType { get; set; }

		/// <summary>
		/// 获取或设置 房屋用途类型（住宅、商铺、写字楼、其它）
		/// </summary>
		/// <value>The type of the business.</value>
		public Int32? businessType { get; set; }

		/// <summary>
		/// 获取或设置 客户信息包括客户姓名、手机等
		/// </summary>
		public string message { get; set; }
	}
}
