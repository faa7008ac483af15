using System.Collections.Generic;

namespace FenviVex.Services.MyHouseAndCustomers
{
	/// <summary>
	/// Search conditions for the agent's own listings. Every field is nullable or a reference, so
	/// unset conditions serialize as null.
	/// </summary>
	public class MyRealtyInputDtord
	{
		/// <summary>
		/// 模糊字段
		/// </summary>
		public string LikeCondition { get; set; }
		/// <summary>
		/// 小区ID(最大为相同ID个0)
		/// </summary>
		public List<int?> CommunityIDs { get; set; }
		/// <summary>
		/// 房源状态
		/// </summary>
		public List<int> RealtyStatus { get; set; }
		/// <summary>
		/// 交易类型
		/// </summary>
		public int? TradeType { get; set; }
		/// <summary>
		/// 物业类型ID
		/// </summary>
		public int? RealtyType { get; set; }

		/// <summary>
		/// 最低售价
		/// </summary>
		public int? StartSaleSumPrice { get; set; }
		/// <summary>
		/// 最高售价
		/// </summary>
		public int? EndSaleSumPrice { get; set; }
		/// <summary>
		/// 最低租价
		/// </summary>
		public int? StartRentSumPrice { get; set; }
		/// <summary>
		/// 最高租价
		/// </summary>
		public int? EndRentSumPrice { get; set; }
		/// <summary>
		/// 最低面积
		/// </summary>
		public int? ConstructionAreaStart { get; set; }
		/// <summary>
		/// 最高面积
		/// </summary>
		public int? ConstructionAreaEnd { get; set; }
		/// <summary>
		/// 房型
		/// </summary>
		public List<int?> HouseTypes { get; set; }

		/// <summary>
		/// （-1：所有状态;1：保留;2：可租;3：已租;4:可售;5：已售;6：出租中;7：已归档;8：已回收;1000：正常）
		/// </summary>
		public int? UseType { get; set; }
		/// <summary>
		/// 最近更新排序字段（LastUpdateTime），楼层排序字段（Floor），时间排序字段（AddTime）
		/// </summary>
		public string ColumnName { get; set; }
		/// <summary>
		/// true:升序;false:降序;null:推荐度
		/// </summary>
		public bool? SortFlag { get; set; }

	}
}
