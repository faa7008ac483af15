/*
 * Reports whether a description update took effect, plus an error number.
 */
using FenviVex.Models;

namespace FenviVex.Services.MiniShop
{
	public class UpdateDesc :BaseDto
	{
		public bool isUpdate{ get; set;}
		public string errorNumber{ get; set; }
	}
}
