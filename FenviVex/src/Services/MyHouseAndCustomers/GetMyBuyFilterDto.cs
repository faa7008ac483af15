using System;
using System.Collections.Generic;
using FenviVex.Models;

namespace FenviVex.Services.MyHouseAndCustomers
{

	/// <summary>
	/// Returned by GetPurchaseScreening. CustomerStatus is the status options, and filter is the
	/// grouped buyer filters.
	/// </summary>
	public class GetMyBuyFilterDto : BaseDto
	{
		public List<SKeyDto> CustomerStatus { get; set; }
		public List<MyFilterDto> filter { get; set; }
	}

	/// <summary>
	/// Same shape as HouseSKeyDto and RentalSKeyDto, but a separate type, so a change to one does
	/// not reach the others.
	/// </summary>
	public class SKeyDto
	{
		public int? FieldID { get; set; }
		public int? Key { get; set; }
		public string Value { get; set; }
		public int? Index { get; set; }
		public int? PositionLevel { get; set; }
		public int? RealtyValidity { get; set; }
		public int? FeatureTags { get; set; }
	}

	/// <summary>
	/// Buyer filter group. The UseType value selects which of Price, RoomType or ConstructionArea
	/// applies.
	/// </summary>
	public class MyFilterDto
	{
		/// <summary>
		/// 筛选项ID(基本为1是客源)
		/// </summary>
		public int Id { get; set; }
		/// <summary>
		/// 筛选项名称
		/// </summary>
		public string Name;
		/// <summary>
		/// 共用类型(0:没有值，1:价格筛选，2:范围筛选，3：按建面搜索)
		/// </summary>
		public int UseType { get; set; }
		/// <summary>
		/// 价格区间List
		/// </summary>
		public List<CustomersHandHouseSalesPriceDto> Price { get; set; } //价格筛选
		/// <summary>
		/// 范围区间List
		/// </summary>
		public List<RangeDto> RoomType { get; set; } //整租 - ***** ，房型 - ***** ， 物业类型-偏远
		/// <summary>
		/// 建面筛选List
		/// </summary>
		public List<ConstructionAreaDto> ConstructionArea { get; set; } //按建面搜索
	}

	/// <summary>
	/// A non-nullable Low/High means an absent bound arrives as 0 rather than null.
	/// </summary>
	public class CustomersHandHouseSalesPriceDto
	{
		/// <summary>
		/// 物业类型ID
		/// </summary>
		public int? PropertyTypeId { get; set; }
		/// <summary>
		/// 地区ID
		/// </summary>
		public int? AreaId { get; set; }
		/// <summary>
		/// 最低价格
		/// </summary>
		public long Low { get; set; }
		/// <summary>
		/// 最高价格
		/// </summary>
		public long High { get; set; }
	}

}
