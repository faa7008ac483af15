using System;

namespace FenviVex.Models.NewHouse
{
	/// <summary>
	/// RelatyType always carries a number, while UseType may be null to leave the use type unset.
	/// </summary>
	public class SearchInput
	{

		/// <summary>
		/// 获取或设置 客户关系类型（1.亲友 2.同学 3.邻居 4.同事 5.其它）
		/// </summary>
		public int RelatyType { get; set; }


		/// <summary>
		/// 用途类型 1. 商铺 2. 写字楼 3. 住宅 4. 别墅
		/// </summary>
		public Int32? UseType { get; set; }

		/// <summary>
		/// 获取或设置 过渡
		/// </summary>
		public string Filter { get; set; }
	}
}
