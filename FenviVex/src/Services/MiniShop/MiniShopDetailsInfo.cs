/*
 * Describes one listing in full, with price, size, layout, sale status, visit figures, room types,
 * award and timing fields. It also holds observable lists of images and tags, and a nested Project
 * record for the development the listing belongs to. ImageInfo gives each image's url, type and
 * id.
 */
using FenviVex.Models;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace FenviVex.Services.MiniShop
{
	public class MiniShopDetailsInfo :BaseDto
	{
		/// <summary>
		/// communityID is nullable, so it stays null when no community is given.
		/// </summary>
		public int? communityID{ get; set; }
		public string title { get; set; }
		public string description { get; set; }
		public int totalVisited { get; set; }
		/// <summary>
		/// The last visit time is kept as text, so any date parsing or ordering is left to the code
		/// that reads it.
		/// </summary>
		public string lastVisitedTime { get; set; }
		public string name{ get; set; }
		public string propertyType { get; set; }
		public double totalPrice { get; set; }
		public double unitPrice { get; set; }
		public string roomType { get; set; }
		public double totalArea { get; set; }
		public string architectType { get; set; }
		public int yearLimit { get; set; }
		public string decorationType { get; set; }
		public string toward { get; set; }
		public string floor { get; set; }
		public string sourceId { get; set; }
		public string saleStatus { get; set; }
		/// <summary>
		/// images and tags are observable collections, so a bound view updates when items are added
		/// or removed.
		/// </summary>
		public ObservableCollection<ImageInfo> images { get; set; }
		public ObservableCollection<string> tags { get; set; }
		public Project project { get; set; }
		public string sharableUrl { get; set; }
        public List<RoomTypesItem> roomTypes { get; set; }
        public string timeOpen { get; set; }
        public string timeDelivery { get; set; }
        public int awardAmount { get; set; }
        public string timeAwardDue { get; set; }
        public string status { get; set; }
        public string houseFrom { get; set; }
        public string houseDelegate { get; set; }
		public int id{ get; set; }
		public string businessCircle { get; set; }
		public string Industry { get; set; }
		public string Property { get; set; }
		public string sellingPoint { get; set; }
		public string traffic { get; set; }
		public string around { get; set; }
	}
	public class Project
	{
		public string address { get; set; }
		public string propertyType { get; set; }
		public string roomType { get; set; }
		public string vendor { get; set; }
		/// <summary>
		/// Area, total number and parking number are nullable here, while volumeRatio,
		/// propertyManagementFee and greenRatio are plain doubles that read 0 when unset.
		/// </summary>
		public double? constructionArea { get; set; }
		public int? totalNumber { get; set; }
		public int? parkingNumber { get; set; }
		public string parkingRates { get; set; }
		public double volumeRatio { get; set; }
		public double propertyManagementFee { get; set; }
		public string propertyCompany { get; set; }
		public int id{ get; set; }
		public string decorationType { get; set; }
		public double greenRatio { get; set; }
		public string housingTypeName { get; set; }
	}
	public class ImageInfo :BaseDto
	{
		public string imageUrl { get; set; }
		public string type { get; set; }
		public int id{ get; set; }
	}
}
