/*
 * Declares the asynchronous contract behind a mini-shop: reading info and details, paging lists
 * sorted by time or by visits, editing the title, description and info, and adding or deleting
 * images. A single delete takes a nullable id while image deletion takes an id list, and the paged
 * calls take either an id with a page index or a page index alone.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using FenviVex.PageModels.MiniShop;

namespace FenviVex.Services.MiniShop
{
    public interface IMiniShopMeService    {        Task<Info> GetInfo();

        Task<IsSuccessfulDelete> DeleteList(int? id);

        Task<LoadedList> GetLoadedList(int id, int pageIndex);

        Task<MiniShopDetailsInfo> GetDetails(int id);

        Task<UpdateTitle> UpdateTitleInfo(EditTitle title);

        Task<UpdateDesc> UpdateDescInfo(EditDescribe title);

        Task<DetailsTimeSort> GetDetailsTimeSort(int pageindex);

        Task<DetailsVisitSort> GetDetailsVisitSort(int pageindex);

        Task<UpdateInfo> UpdateInfo(UpdateInfoContent description);

        Task<CommunityInfoById> GetCommunityInfoById(int? communityID);

        Task<DeleteImg> PostDeleteImg(List<int> ImgIdList);

        Task<AddImg> PostAddImg(MiniHouseImg minihouseimg);

        Task<MiniShopImageList> GetImages(int minihuoseid);

        Task<ShareBool> GetIsSharBool();
    }
}
