/*
 * Carries one flag telling whether an info update took effect.
 */
using FenviVex.Models;

namespace FenviVex.Services.MiniShop
{
	public class UpdateInfo : BaseDto
	{
		public bool isUpdateInfo { get; set;}
	}
}
