/*
 * Carries one flag telling whether an image delete took effect.
 */
using FenviVex.Models;

namespace FenviVex.Services.MiniShop
{
	public class DeleteImg : BaseDto
	{
		public bool isdelete { get; set; }
	}
}
