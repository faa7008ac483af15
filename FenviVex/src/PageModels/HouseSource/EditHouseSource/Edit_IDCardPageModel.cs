/*
 * Declares a page model with only an empty parameterless constructor, so everything else comes
 * from BasePageModel.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FreshMvvm;
using System.Net.Http;
using FenviVex.Pages.HouseSource.EditHouseSource;

namespace FenviVex.PageModels.HouseSource.EditHouseSource
{
    public class Edit_IDCardPageModel : BasePageModel
    {
        public Edit_IDCardPageModel()
        {

        }

    }
}
