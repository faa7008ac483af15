/*
 * Wraps a community lookup as a numeric state, an error text and a nested record of the
 * community's name, address, developer, management company and size figures.
 */
using Newtonsoft.Json;
namespace FenviVex.Services.MiniShop
{
	public class CommunityInfoById : FenviVex.Models.BaseDto
	{
		public int returnState{ get; set; }
		public CommunityInfoDto returnData{ get; set; }
		public string errorMsg{ get; set; }
	}
	public class CommunityInfoDto
	{
		/// <summary>
		/// These numeric fields are nullable, so a value that is not given stays null instead of
		/// reading as zero.
		/// </summary>
		public int? communityID { get; set; }
		public string communityName { get; set; }
		public string address { get; set; }
		public string housingTypeName { get; set; }
		public string architecturalTypeName { get; set; }
		public string realtyDeveloper { get; set; }
		public string propertyMgmtCompany { get; set;}
		public double? constructionArea { get; set; }
		public int? totalDoors { get; set; }
		public int? totalParkingNum { get; set; }
		public double? plotRatio { get; set; }
		public double? managerialFee { get; set; }
		public double? afforestationRatio { get; set; }
		public string parkingRatio { get; set; }
	}
}
