/*
 * Declares asynchronous record lookups by source id or realty id, retrieval of picker data, and a
 * follow-up update that answers with a SetFollowUp result.
 */
using System.Threading.Tasks;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.PageModels.HouseSource;
using Xamarin.Forms;

namespace FenviVex.Services
{
    public interface IRecordService    {        Task<ReturnResult> GetRecrd(int SourceID);

        Task<ReturnResult> GetRecrdLook(int RealtyID);

        Task<PickerData> GetPickerData();

        Task<SetFollowUp> ReturnValue(UpdateFollowUp update);
    }
}
