using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace FenviVex.Models.HouseSourceModel
{
	/// <summary>
	/// One entry of a lookup list. key is the code and value is the label shown to the user.
	/// </summary>
	public class TradeStatusItem
	{
		public int? fieldID { get; set; }
		public int key { get; set; }
		public string value { get; set; }
		public int? index { get; set; }

		/// <summary>
		/// Pickers and lists show the label through this method. A null value throws a
		/// NullReferenceException here, so every item shown needs a value.
		/// </summary>
		public override string ToString()
		{
			return value.ToString();
		}
	}
	/// <summary>
	/// Holds the lookup lists used to fill the listing attribute pickers, one collection per
	/// attribute. A list left unset stays null, not empty.
	/// </summary>
	public class RootHouseDict : BaseDto
	{
		/// <summary>
		/// 户型
		/// </summary>
		public ObservableCollection<TradeStatusItem> constructionType { get; set; }
		/// <summary>
		/// 装修
		/// </summary>
		public ObservableCollection<TradeStatusItem> decorationLevel { get; set; }
		/// <summary>
		/// 朝向
		/// </summary>
		public ObservableCollection<TradeStatusItem> faceOrientation { get; set; }
		/// <summary>
		/// 房源状态
		/// </summary>
		public ObservableCollection<TradeStatusItem> realtyStatus { get; set; }
		/// <summary>
		/// 房源来源
		/// </summary>
		public ObservableCollection<TradeStatusItem> sourceType { get; set; }
		/// <summary>
		/// 委托类型
		/// </summary>
		public ObservableCollection<TradeStatusItem> commissionType { get; set; }
		/// <summary>
		/// 关系
		/// </summary>
		public ObservableCollection<TradeStatusItem> relation { get; set; }
		/// <summary>
		/// 交易类型
		/// </summary>
		public ObservableCollection<TradeStatusItem> tradeType { get; set; }
		/// <summary>
		/// 称谓
		/// </summary>
		public ObservableCollection<TradeStatusItem> appellation { get; set; }
		/// <summary>
		/// 商铺交易类型
		/// </summary>
		public ObservableCollection<TradeStatusItem> shopTradeType { get; set; }
		/// <summary>
		/// 物业类型
		/// </summary>
		public ObservableCollection<TradeStatusItem> propertyType { get; set; }
		public ObservableCollection<TradeStatusItem> tradeStatus { get; set; }
	}

	#region 最新新增属性
	/// <summary>
	/// Search criteria for listings. Nullable members let a criterion stay unset instead of
	/// defaulting to 0 or false.
	/// </summary>
	public class HouseListFilter
	{
		/// <summary>
		/// 原区划
		/// </summary>
		public List<int?> DistrictIDs { get; set; }
		/// <summary>
		/// 房源状态
		/// </summary>
		public List<int> RealtyStatus { get; set; }
		/// <summary>
		/// 小区
		/// </summary>
		public List<int?> CommunityIDs { get; set; }
		/// <summary>
		/// 小区的区位一级+二级类型,区位
		/// </summary>
		public List<int?> CommunityIndexIDs { get; set; }
		/// <summary>
		/// 小区名称
		/// </summary>
		public string CommunityName { get; set; }
		/// <summary>
		/// 交易类型
		/// </summary>
		public int? TradeType { get; set; }
		/// <summary>
		/// 物业类型
		/// </summary>
		public int? RealtyType { get; set; }
		/// <summary>
		/// 出售总价区间
		/// </summary>
		public int? StartSaleSumPrice { get; set; }
		/// <summary>
		/// Upper bound that pairs with StartSaleSumPrice. Either end may be left null.
		/// </summary>
		public int? EndSaleSumPrice { get; set; }
		/// <summary>
		/// 租赁总价区间
		/// </summary>
		public int? StartRentSumPrice { get; set; }
		/// <summary>
		/// Upper bound that pairs with StartRentSumPrice.
		/// </summary>
		public int? EndRentSumPrice { get; set; }
		/// <summary>
		/// 上市时间
		/// </summary>
		public string propertyStartDate { get; set; }
		/// <summary>
		/// Pairs with propertyStartDate. Both are plain strings, so no date format is checked here.
		/// </summary>
		public string propertyEndDate { get; set; }
		/// <summary>
		/// 建面区间
		/// </summary>
		public int? ConstructionAreaStart { get; set; }
		/// <summary>
		/// Upper bound that pairs with ConstructionAreaStart.
		/// </summary>
		public int? ConstructionAreaEnd { get; set; }
		/// <summary>
		/// 朝向
		/// </summary>
		public List<int?> Orientations { get; set; }
		/// <summary>
		/// 户型
		/// </summary>
		public List<int?> HouseTypes { get; set; }
		/// <summary>
		/// 物业类型-下拉选择(住宅,商铺,写字楼,车库等)
		/// </summary>
		public int? UseType { get; set; }
		/// <summary>
		/// 装修程度
		/// </summary>
		public int? DecorationLevel { get; set; }
		/// <summary>
		/// 证件年限
		/// </summary>
		public int? certificationYears { get; set; }
		/// <summary>
		/// 小区标签
		/// </summary>
		public List<int?> CommunityTags { get; set; }
		/// <summary>
		/// 住宅类型
		/// </summary>
		public List<int?> residenceTypes { get; set; }
		/// <summary>
		/// 商铺类型
		/// </summary>
		public List<int?> shopTypes { get; set; }
		/// <summary>
		/// 位置
		/// </summary>
		public List<int?> Locations { get; set; }
		/// <summary>
		/// 权证类型
		/// </summary>
		public List<int?> TradeCodes { get; set; }
		/// <summary>
		/// 写字楼类型
		/// </summary>
		public List<int?> OfficeTypes { get; set; }
		/// <summary>
		/// 空调类型
		/// </summary>
		public List<int?> AirConditionerTypes { get; set; }
		/// <summary>
		/// 交易状态
		/// </summary>
		public List<int?> TradeStatusList { get; set; }
		/// <summary>
		/// 年限
		/// </summary>
		public List<int?> propertyYears { get; set; }
		/// <summary>
		/// 模糊查询条件
		/// </summary>
		public string LikeCondition { get; set; }
		/// <summary>
		/// 是否热门房源
		/// </summary>
		public bool? HotRealty { get; set; }
		/// <summary>
		/// 列名称
		/// </summary>
		public string ColumnName { get; set; }
		/// <summary>
		/// 排序方式
		/// </summary>
		public bool? SortFlag { get; set; }
	}
	#endregion
	#region 带看请求参数
	/// <summary>
	/// Request sent when recording a viewing of a listing with a client.
	/// </summary>
	public class HouseTapLookRequest
	{
		/// <summary>
		/// 房源编号
		/// </summary>
		public string SourceNum { get; set; }
		/// <summary>
		/// 客源编号
		/// </summary>
		public string CustomerSourceNum { get; set; }
		/// <summary>
		/// 客源ID
		/// </summary>
		public int? CustomerID { get; set; }
		/// <summary>
		/// 带看编号
		/// </summary>
		public string EncounterCode { get; set; }
		/// <summary>
		/// Numeric listing id, sent alongside the listing number SourceNum.
		/// </summary>
		public int? RealtyID { get; set; }
		/// <summary>
		/// 客户信息
		/// </summary>
		public string CustomerInfo { get; set; }
		/// <summary>
		/// 房源信息
		/// </summary>
		public string RealtyInfo { get; set; }
		/// <summary>
		/// 备注
		/// </summary>
		public string Content { get; set; }
		/// <summary>
		/// 带看类型
		/// </summary>
		public int? EncounterType { get; set; }
		/// <summary>
		/// 交易类型
		/// </summary>
		public int? TradeType { get; set; }
		/// <summary>
		/// 业态ID
		/// </summary>
		public int? SubBizType { get; set; }
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime? DateTime { get; set; }
	}
	#endregion
}
