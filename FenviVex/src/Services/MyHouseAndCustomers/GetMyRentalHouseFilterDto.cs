using System;
using FenviVex.Models;
using System.Collections.Generic;

namespace FenviVex.Services.MyHouseAndCustomers
{

	/// <summary>
	/// Rental counterpart of the second-hand house filter response, with the same shape and the
	/// same UseType rules.
	/// </summary>
	public class GetMyRentalHouseFilterDto : BaseDto
	{
		public List<MyRentalFilterDto> filter { get; set; }
	}

	/// <summary>
	/// Name is a public field, not a property. Json.NET still reads and writes it.
	/// </summary>
	public class MyRentalFilterDto
	{
		/// <summary>
		/// 筛选项ID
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
		public List<RentalHouseSalesPriceDto> Price { get; set; } //价格筛选
		/// <summary>
		/// 范围区间List
		/// </summary>
		public List<HouseSKeyDto> RoomType { get; set; } //整租 - ***** ，房型 - ***** ， 物业类型-偏远
		/// <summary>
		/// 建面筛选List
		/// </summary>
		public List<HouseConstructionAreaDto> ConstructionArea { get; set; } //按建面搜索
	}

	/// <summary>
	/// Unlike SecondHandHouseSalesPriceDto, Low and High are non-nullable, so a null or missing
	/// bound in the JSON deserializes as 0.
	/// </summary>
	public class RentalHouseSalesPriceDto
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
	/// Generic key/value option. All fields are nullable, so absent JSON members stay null.
	/// </summary>
	public class HouseSKeyDto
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
	/// Low and High are int, not long, so an area bound above int.MaxValue fails deserialization.
	/// </summary>
	public class HouseConstructionAreaDto
	{
		public string Value { get; set; }
		public int? Low { get; set; }
		public int? High { get; set; }
	}

}
