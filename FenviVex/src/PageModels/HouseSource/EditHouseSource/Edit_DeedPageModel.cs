/*
 * Declares a page model that adds no members, so all its behaviour comes from BasePageModel.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FreshMvvm;
using System.Net.Http;
using FenviVex.Pages.HouseSource.EditHouseSource;
namespace FenviVex.PageModels.HouseSource.EditHouseSource
{
    public class Edit_DeedPageModel : BasePageModel
    {
        public Edit_DeedPageModel()
        {

        }
    }
}
