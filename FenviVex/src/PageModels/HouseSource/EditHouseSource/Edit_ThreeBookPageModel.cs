/*
 * Empty page model; the certificate list opens it for any type other than IDCard or Deed.
 */
using System.Net.Http;
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource.EditHouseSource
{
    public class Edit_ThreeBookPageModel : BasePageModel
    { 
        public Edit_ThreeBookPageModel()
        { 
        }
    }
}
