/*
 * Carries one flag telling whether a delete succeeded.
 */
using FenviVex.Models;

namespace FenviVex.Services.MiniShop
{
	public class IsSuccessfulDelete :BaseDto
	{
		public bool isSuccessfulDelete { get; set;}

	}
}
