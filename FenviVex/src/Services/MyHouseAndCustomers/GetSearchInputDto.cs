using System.Collections.Generic;

namespace FenviVex.Services.MyHouseAndCustomers
{
	/// <summary>
	/// POST body for customer/mySearch. It is the smaller keyword-search counterpart of
	/// GetMyCustomerInputDto.
	/// </summary>
	public class GetSearchInputDto
	{
		/// <summary>
		/// 物业类型(1:买房(出售)；2: 租房)
		/// </summary>
		public int? BizRealtyType { get; set; }
		/// <summary>
		/// 手机
		/// </summary>
		public string Phone { get; set; }
		/// <summary>
		/// 小区，楼盘名称的关键字/模糊条件
		/// </summary>
		public string LikeCondition { get; set; }
		/// <summary>
		/// 房屋用途
		/// </summary>
		public int? UseType { get; set; }
		/// <summary>
		/// 按时间先后排序(true:顺序;false:倒序;null:推荐度)
		/// </summary>
		public bool? SortFlag { get; set; }
		/// <summary>
		/// 交易类型
		/// </summary>
		public List<int?> listTradeType { get; set; }
	}
}
