/*
 * Page model that adds no state or behavior of its own to BasePageModel.
 */
using FreshMvvm;

using Xamarin.Forms;
using FenviVex.Services;
using FenviVex.Common;
namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
    public class ThreeBookPageModel: BasePageModel
    {
        public ThreeBookPageModel()
        {

        }
    }
}
