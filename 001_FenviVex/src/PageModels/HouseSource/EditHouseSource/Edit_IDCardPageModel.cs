using Xamarin.Forms;
using FenviVex.Common;
using FreshMvvm;
using FenviVex.Service;
using FenviVex.Model.Entity;
using EZCompress1.Plugin.Abstractions;
using EZCompress1.Plugin;
using ModernHttpClient;
using System.Net.Http;
using FenviVex.Pages.HouseSource.EditHouseSource;

namespace FenviVex.PageModels.HouseSource.EditHouseSource
{
    /// <summary>
    /// All behaviour comes from BasePageModel; the public parameterless constructor lets
    /// FreshMvvm's container create it.
    /// </summary>
    public class Edit_IDCardPageModel : BasePageModel
    {
        public Edit_IDCardPageModel()
        {

        }

    }
}
