/*
 * Declares async queries for abroad house listings: hot items, a paged list, a name search sharing
 * the paged list's RootAbroadHouse result, and detail by id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenviVex.Services.AbroadHouseSource
{
    public interface IAbroadHouseService
    {


        /// <summary>
        /// 海外房源热推房产
        /// </summary>
        Task<List<ItemsItem>> GetAbroad_HotHouse();
        Task<RootAbroadHouse> GetAbroadHouseHouseList(int pageIndex);
        
        Task<Abroad_HouseDetailDto> GetAbroadHouseDetail(int id);

        /// <summary>
        /// 根据名字搜索海外房产
        /// </summary>
        Task<RootAbroadHouse> GetSearchAboradHouseFunc(int pageIndex, string name);

    }
}
