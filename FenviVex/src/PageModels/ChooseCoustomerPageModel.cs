/*
 * A page model with no state or behavior beyond what BasePageModel provides.
 */
using FreshMvvm;
using FenviVex.Common;
using Plugin.Contacts;
using FenviVex.Services;
using FenviVex.Models;

namespace FenviVex.PageModels
{
	public class ChooseCoustomerPageModel:BasePageModel
	{             
		public ChooseCoustomerPageModel ()
		{
		}
	}
}
