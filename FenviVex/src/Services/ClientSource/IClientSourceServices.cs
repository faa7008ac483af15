/*
 * Declares the asynchronous contract for customer-source data: paged listing and search, lookups
 * by house or customer number, filter and dictionary data, contact numbers, viewing history, and
 * adding, editing and following up customers. Every member returns a Task, and the paged calls
 * take a pageIndex beside their filter model or id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using FenviVex.Models.ClientSource;
using FenviVex.Models.ClientSource.AddClient;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.PageModels.ClientSource;

namespace FenviVex.Services.ClientSource
{
    public interface IClientSourceServices
    {        Task<ClientSourceDto> GetClientSource(ClientParam param, int pageIndex);

        /// <summary>
        /// customerId is nullable, and the answer comes back as a general ReturnResult rather than
        /// a typed model.
        /// </summary>
        Task<ReturnResult> GetClientContact(int? customerId);

        Task<SearchHouseByNumDto> SearchHouseByNumber(string houseNumber, int realtyType);

        Task<SearchCustomByNumDto> SearchCustomByNumber(string CustomNumber, int customType);

        Task<ClientDictionartyDto> GetClientDictionary();

        /// <summary>
        /// Buy and rental filters share the same result type.
        /// </summary>
        Task<CustomerFilterDto> GetBuyFilter();

        Task<CustomerFilterDto> GetRentalFilter();

        Task<TapLookFilterDto> GetTapLookHistoryFilter();

        Task<ReturnResult> GetHouseContanctNum(int realtyType, int? contactorID, int? customerID, string SourceNum);

        Task<TapLookHistoryDto> GetTapLookHistory(int customerId, int filter);

        Task<ReturnResult> AddCustomer(AddClientData customer);
        Task<ClientSourceDto> SrachClientFunc(ClientSearchInputDtoModel postModel, int pageIndex);// 快捷找客

        /// <summary>
        /// Takes a list, so several records are sent in one call.
        /// </summary>
        Task<ReturnResult> AddCustomerEncounter(List<CustomerEncounter> customerEncounter); // 见客记录
        Task<ReturnResult> AddHouseEncounter(List<FenviVex.Models.HouseSourceModel.HouseTapLookRequest> houseEncounter); // 房客源带客看房记录

        /// <summary>
        /// Unlike GetCustomerDetailById, this takes a nullable id plus a realty type, yet both
        /// yield the same detail model.
        /// </summary>
        Task<RootRentalDatailMsgInforModel> GetCustomerDetailFunc(int? CustomerID, int RealtyType);//获取客源详情
        Task<RootRentalDatailMsgInforModel> GetCustomerDetailById(int CustomerID);
        Task<FollowUpModelCSRoot> GetCustomerDetailFollowUpListDataFunc(int? CustomerID, int pageIndex);// 获取客户【跟进过】 记录列表
   
        Task<PkChanceItemModelCSRoot> GetFollowUpTypeDataFunc();
        Task<AddFollowUpRoot> PostFollowUpDataFunc(AddFollowUpPostModel postDataModel);
        Task<ReturnResult> EditCustomer(EditCustomerDto customer);

        Task<ReturnResult> CheckIsNeedFollowup();
    }
}
