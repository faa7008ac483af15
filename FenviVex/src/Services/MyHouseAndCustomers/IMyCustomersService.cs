/*
 * Declares async calls for purchase and rental filter options and two paged customer queries, one
 * taking a customer input DTO and the other a search DTO.
 */
using FenviVex.Models.ClientSource;
using System.Threading.Tasks;

namespace FenviVex.Services.MyHouseAndCustomers
{
    public interface IMyCustomersService
    {
        Task<GetMyBuyFilterDto> GetPurchaseScreening();
        Task<GetMyRentalFilterDto> GetRentalScreening();
        Task<ClientSourceDto> GetCustomers(GetMyCustomerInputDto my_realty, int pageIndex);
        Task<ClientSourceDto> GetMyCustomers(GetSearchInputDto my_realty, int pageIndex);
    }
}
