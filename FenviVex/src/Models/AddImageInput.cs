/*
 * Request body carrying only the numeric ID of a house.
 */
namespace FenviVex.Models
{
	public class AddImageInput
	{
		public int HouseID { get; set; }
	}
}
