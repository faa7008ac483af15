using System;
using System.Collections.Generic;
using FenviVex.Models;

namespace FenviVex.Services.MyHouseAndCustomers
{

	/// <summary>
	/// Returned by GetRentalScreening. It has the same layout as GetMyBuyFilterDto, with rental
	/// element types.
	/// </summary>
	public class GetMyRentalFilterDto : BaseDto
	{
		public List<RentalSKeyDto> CustomerStatus { get; set; }
		public List<CustomerMyRentelFiltarDto> filter { get; set; }
	}

	public class RentalSKeyDto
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
	/// Rental customer filter group. It shares RangeDto and ConstructionAreaDto with the buyer
	/// filters.
	/// </summary>
	public class CustomerMyRentelFiltarDto
	{
		/// <summary>
		/// 筛选项ID(基本为2是客源)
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
		public List<CustomersRentalHouseSalesPriceDto> Price { get; set; } //价格筛选
		/// <summary>
		/// 范围区间List
		/// </summary>
		public List<RangeDto> RoomType { get; set; } //整租 - ***** ，房型 - ***** ， 物业类型-偏远
		/// <summary>
		/// 建面筛选List
		/// </summary>
		public List<ConstructionAreaDto> ConstructionArea { get; set; } //按建面搜索
	}

	public class CustomersRentalHouseSalesPriceDto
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

	/// <summary>
	/// Range option. Unlike the SKey types, it carries its label in Name instead of Value.
	/// </summary>
	public class RangeDto
	{
		public string Name { get; set; }
		public int? Low { get; set; }
		public int? High { get; set; }
	}
	/// <summary>
	/// Identical in shape to HouseConstructionAreaDto, but declared separately for the customer
	/// filters.
	/// </summary>
	public class ConstructionAreaDto
	{
		public string Value { get; set; }
		public int? Low { get; set; }
		public int? High { get; set; }
	}

}
