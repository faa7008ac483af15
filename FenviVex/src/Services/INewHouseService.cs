using System;
using System.Threading.Tasks;

namespace FenviVex.Services
{
    using FenviVex.Models;
    using FenviVex.Models.MimShopModel;
    using FenviVex.Models.NewHouse;
    using System.Collections.Generic;

    /// <summary>
    /// New-home listings and reports. Each report call has an Abroad counterpart that takes the
    /// same parameters and returns the same result types.
    /// </summary>
    public interface INewHouseService
    {
        /// <summary>
        /// Returns only a count for the given date, not the listings themselves.
        /// </summary>
        Task<int> GetAddNewHouseCount(DateTime date);


        /// <summary>
        /// Paged by pageIndex, with the filter sent on every call. MatchNewHouse takes a
        /// client-matching filter instead.
        /// </summary>
        Task<RootnewHouse> GetNewHouse(int pageIndex,Filter filter);
        /// <summary>
        /// 匹配条件获得新房源
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="filter"></param>
        /// <returns></returns>

        Task<RootnewHouse> MatchNewHouse(int pageIndex, Models.ClientSource.MatchNewHouse filter);
            
        /// <summary>
        /// Report history filtered by an int status and paged by pageIndex. GetAbroadReportHistory
        /// takes the same arguments.
        /// </summary>
        Task<RootHistory> GetReportHistory(int status,int pageIndex);

        /// <summary>
        /// Takes no arguments and returns RootHistoryStatu, the same type as
        /// GetAbroadReportHistoryStatu.
        /// </summary>
        Task<RootHistoryStatu> GetReportHistoryStatu();

        /// <summary>
        /// Overseas counterpart of GetReportHistoryStatu, with the same result type.
        /// </summary>
        Task<RootHistoryStatu> GetAbroadReportHistoryStatu();
        /// <summary>
        /// Overseas counterpart of GetReportHistory, with the same status and paging arguments.
        /// </summary>
        Task<RootHistory> GetAbroadReportHistory(int status, int pageIndex);

        /// <summary>
        /// Detail for a single new home, looked up by its int id.
        /// </summary>
        Task<NewHouseDetailDto> GetNewHouseDetail(int id);

        /// <summary>
        /// Returns the filter options as a HouseFilter. Note that GetNewHouse takes a Filter, a
        /// different type.
        /// </summary>
        Task<HouseFilter> GetHouseFilter();

        /// <summary>
        /// Returns the whole list in one call, with no paging.
        /// </summary>
        Task<List<HotSearch>> GetHotSearch();

        /// <summary>
        /// 新房报备
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ReportResult> PostNewHouseReportMasgFunc(NewHouseReportModel model);

        /// <summary>
        /// 海外新房报备
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ReportResult> PostAbroadHouseReportMasgFunc(NewHouseReportModel model);

        /// <summary>
        /// 获得新房单个报备信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<RootHistoryReportDetai> GetHouseReportMsagFunc(int id);

        /// <summary>
        /// 获得海外新房单个报备信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<RootHistoryReportDetai> GetAbroadHouseReportMsagFunc(int id);

        /// <summary>
        /// 获取搜索的新房信息
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="name"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        Task<RootnewHouse> GetSearchNewHouseFunc(int pageIndex, string name,int property);

        /// <summary>
        /// 搜索新房报备历史
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        Task<RootHistory> GetSearcHistoryReportFunc(int pageIndex,string filter);

        /// <summary>
        /// 搜索海外新房报备历史
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        Task<RootHistory> GetAbroadSearcHistoryReportFunc(int pageIndex, string filter);

        /// <summary>
        /// Share entry for new homes. IHouseSourceService has separate sale and lease versions.
        /// </summary>
        Task<MiniShopAdd> AddMiniShop(MiniShopDataModel miniShopData);
    }
}
