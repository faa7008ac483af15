/*
 * Pairs a share-result flag with a separate error message holder.
 */
using FenviVex.Models;

namespace FenviVex.Services.MiniShop
{
	public class ShareBool :BaseDto
	{
		public bool IsShareBool { get; set; }
	}
	public class ErrorMessages
	{
		public string message { get; set; }
	}
}
