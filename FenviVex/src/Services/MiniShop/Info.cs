/*
 * Describes a user's profile and shop: name, title, mobile, avatar and shop links, a description,
 * and counts of visits, unique visitors, and first-hand, second-hand and rental listings.
 */
using FenviVex.Models;

namespace FenviVex.Services.MiniShop
{
	public class Info : BaseDto
	{
		public string userFullName{ get; set;}
		public string userTitle{ get; set; }
		public string userMobile { get; set; }
		public string userAvatarUrl { get; set; }
		public string shopUrl { get; set; }
		public string description { get; set; }
		public int totalVisited { get; set; }
		public int totalUniqueVisitor { get; set; }
		public int toalFirstHand { get; set; }
		public int totalSecondHand { get; set; }
		public int totalRental { get; set; }
		public int id { get; set; }
	}
}
