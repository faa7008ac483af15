/*
 * Declares the client-source service calls as tasks: listing own clients, paged search, create,
 * edit, single lookup and contact fetch.
 */
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using FenviVex.Models.ClientSource.AddClient;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using System.Threading.Tasks;

namespace FenviVex.Services.ClientSource
{
    public interface IClientSourceServices
    {
        Task<ClientSourceDto> GetMyClientFunc(MyClientInputModel input);
        Task<ClientSourceDto> SrachClientFunc(SeachInputModel input,int pageIndex);
        Task<ReturnResult> CreateClient(DetailInput input);
        Task<EditClientResult> EditClient(EditDetailInput input);
        Task<SingleClientSearch> SearchSingleClientResult(long id);
        /// <summary>
        /// Callers read returnState from the result: 5 means returnData holds a customer id, and 0
        /// means it holds contact JSON.
        /// </summary>
        Task<ReturnResult> GetClientContact(int customerId);
    }
}
