/*
 * A page model with no state or behavior beyond what BasePageModel provides.
 */
using FreshMvvm;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Services;
using FenviVex.Models;

namespace FenviVex.PageModels
{
	public class AddImgCtrlTestPageModel:BasePageModel
	{             
		public AddImgCtrlTestPageModel ()
		{
			
		}
	}
}
