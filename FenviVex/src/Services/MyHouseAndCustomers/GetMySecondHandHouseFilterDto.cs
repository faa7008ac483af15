using System.Collections.Generic;
using FenviVex.Models;

namespace FenviVex.Services.MyHouseAndCustomers
{

	/// <summary>
	/// Response of customer/getMySecondHandHouseFilter is not shown here; this type carries the
	/// filter groups plus the error fields inherited from BaseDto.
	/// </summary>
	public class GetMySecondHandHouseFilterDto : BaseDto
	{
		public List<MyHouseFilterDto> filter { get; set; }
	}

	/// <summary>
	/// Which list is filled depends on UseType. For example, UseType 1 fills Price and UseType 3
	/// fills ConstructionArea.
	/// </summary>
	public class MyHouseFilterDto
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
		public List<SecondHandHouseSalesPriceDto> Price { get; set; } //价格筛选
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
	/// Low and High are nullable here, so a missing bound stays null instead of becoming 0.
	/// </summary>
	public class SecondHandHouseSalesPriceDto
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
		public long? Low { get; set; }
		/// <summary>
		/// 最高价格
		/// </summary>
		public long? High { get; set; }
	}

}
