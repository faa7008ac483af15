/*
 * Page model with no state or commands beyond what BasePageModel provides.
 */
using FenviVex.Common;
using FenviVex.Services;
namespace FenviVex.PageModels.NewHouse{
	public class ImagePageModel:BasePageModel
	{
		public ImagePageModel (){
		}
	}
}
