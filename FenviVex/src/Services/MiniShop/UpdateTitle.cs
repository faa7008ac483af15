/*
 * Reports whether a title update took effect, plus an error number.
 */
using FenviVex.Models;

namespace FenviVex.Services.MiniShop
{
	public class UpdateTitle :BaseDto
	{
		public bool isUpdate { get; set;}
		public string errorNumber{ get; set; }
	}
}
