using System.Collections.Generic;
namespace FenviVex.Services.MyHouseAndCustomers
{
	/// <summary>
	/// POST body for customer/myAll. It is serialized whole, so unset fields are sent as JSON null.
	/// </summary>
	public class GetMyCustomerInputDto
	{	
		/// <summary>
		/// 业务物业类型（1 -> 买房， 2 -> 租房)
		/// </summary>
		public int? BizRealtyType { get; set; }
		/// <summary>
		/// 客源状态
		/// </summary>
		public List<int?> listCustomerStatus { get; set; }
		/// <summary>
		/// 交易类型（1 -> 出售， 2 ->出租，3-> 出售及出租）
		/// </summary>
		public List<int?> listTradeType { get; set; }
		/// <summary>
		/// 查询:最低售价
		/// </summary>
		public int? StartSalePrice { get; set; }
		/// <summary>
		/// 查询:最高售价
		/// </summary>
		public int? EndSalePrice { get; set; }
		/// <summary>
		/// 查询:最低租价
		/// </summary>
		public int? StartRentPrice { get; set; }
		/// <summary>
		/// 查询:最高租价
		/// </summary>
		public int? EndRentPrice { get; set; }
		/// <summary>
		/// 查询:最低面积
		/// </summary>
		public int? MinAreaNums { get; set; }
		/// <summary>
		/// 查询:最高面积
		/// </summary>
		public int? MaxAreaNums { get; set; }
		/// <summary>
		/// 查询:房屋用途（说明：非公寓类型的，userType=12，公寓类型的，userType=1314）
		/// </summary>
		public int? UseType { get; set; }
		/// <summary>
		/// 查询:最低房型
		/// </summary>
		public int? MinRoomNums { get; set; }
		/// <summary>
		/// 查询:最高房型
		/// </summary>
		public int? MaxRoomNums  { get; set; }
		/// <summary>
		/// 录入者姓名关键字/模糊条件
		/// </summary>
		public string LikeCondition { get; set; }
		/// <summary>
		/// 最近更新排序字段（LastUpdateTime），时间排序字段（AddTime）
		/// </summary>
		public string ColumnName { get; set; }
		/// <summary>
		/// true:升序;false:降序;null:推荐度
		/// </summary>
		public bool? SortFlag { get; set; }
		/// <summary>
		/// 用于查询我的客源
		/// </summary>
		public string Phone { get; set; }
	}
}
