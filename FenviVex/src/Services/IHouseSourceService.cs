using System.Collections.Generic;

using System.Threading.Tasks;

using FenviVex.Models;
using FenviVex.PageModels.ClientSource;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Models.ClientSource;
using FenviVex.PageModels.ClientSource.CustomSearchHouse;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.HouseSourceModel.SearchHouse;
using FenviVex.Models.MimShopModel;
using FenviVex.Models.User;

namespace FenviVex.Services
{
    /// <summary>
    /// Listing service: client and house matching, adding and checking new listings, sale and
    /// rental lists, search, contact checks, edits, images and shares. Every member is asynchronous
    /// and returns a server DTO.
    /// </summary>
    public interface IHouseSourceService
    {
        #region 常规

        /// <summary>
        /// 获取客源匹配
        /// </summary>
        /// <returns></returns>
        Task<CustomSearchHouseResult> CustomSearchHouse(CustomSearchHouseRequest request);
        #endregion
        #region 获取房源匹配申请列表
        /// <summary>
        /// 请求房源匹配申请
        /// </summary>
        /// <returns></returns>
        Task<SearchHouseApplyDto> SearchHouseApply(CustomSearchHouseRequest request);
        #endregion

        #region "房源添加接口"
        #region 查询Fileter
        /// <summary>
        /// 获取房源添加信息
        /// </summary>
        /// <returns></returns>
        Task<SearchHouseResultDto> GetSearchHouseResult(bool isApproved, bool isAddRealty, int? realtyType, string searchText);

        /// <summary>
        /// 获取楼栋信息
        /// </summary>
        /// <param name="communityID"></param>
        /// <returns></returns>
        Task<BuildingDto> GetBuilding(int? communityID);


        /// <summary>
        /// 获取房间信息
        /// </summary>
        /// <param name="communityID"></param>
        /// <param name="buildingId"></param>
        /// <returns></returns>
        Task<RoomDto> GetRoom(int? communityID, int buildingId);

        /// <summary>
        /// 获取房源属性字段
        /// </summary>
        /// <returns></returns>
        Task<HousePropertyDto> GetHouseProperty();




        /// <summary>
        /// 获取房源添加上传图片字段字典
        /// </summary>
        /// <returns></returns>
        Task<UploadImageModel> GetImageDictionary();


        /// <summary>
        /// 添加房源
        /// </summary>
        /// <param name="parm"></param>
        /// <returns></returns>
        Task<AddResultDto> AddHouse(AddHouse parm);

        /// <summary>
        /// 房源条件验证
        /// </summary>
        /// <param name="house"></param>
        /// <returns></returns>
        Task<ReturnResult> CheckHouseSource(CheckHouse house);

        /// <summary>
        /// 获取添加房源时需要验证的字段
        /// </summary>
        /// <param name="realtyType"></param>
        /// <returns></returns>
        Task<CheckFiledDto> CheckAddFiled(int? realtyType);
        #endregion

        #region "利用房源验证的户号验证"
        /// <summary>
        /// 验证是否可以添加
        /// </summary>
        /// <param name="add"></param>
        /// <returns></returns>
        Task<bool> CheckAdd(CheckAdd add);

        /// <summary>
        /// 添加房源时所需要的的户号验证
        /// </summary>
        /// <param name="contactorID"></param>
        /// <param name="realtyType"></param>
        ///  <param name="sourceNum"></param>
        ///    <param name="sourceInfo"></param>
        /// <returns></returns>
        Task<ReturnResult> GwtHouseContanctNum(int contactorID, int realtyType, string sourceNum, string sourceInfo);

        #endregion

        #endregion

        #region 房源
        #region 购房
        /// <summary>
        /// Filter options for the sale list. GetRentalFilter returns the same SecondFilter shape
        /// for rentals.
        /// </summary>
        Task<SecondFilter> GetSecondFilter();

        /// <summary>
        /// Uses the same result type as GetSecondFilter, so one filter model can serve both sale
        /// and rental lists.
        /// </summary>
        Task<SecondFilter> GetRentalFilter();

        /// <summary>
        /// Paged by pageIndex, with the filter sent on every call. Pass the same filter for every
        /// page of one list.
        /// </summary>
        Task<SeondHandHouseDto> GetHouse(int pageIndex, HouseListFilter filter);
        /// <summary>
        /// Takes the same paging and filter arguments as GetHouse and returns the same DTO shape.
        /// </summary>
        Task<SeondHandHouseDto> GetHotHouse(int pageIndex, HouseListFilter filter);


        /// <summary>
        /// Looks up detail by HouseParm. GetHouseDetailById takes a string instead, and
        /// GetHouseDetailImage fetches the images separately.
        /// </summary>
        Task<SecondHandHouseDetailDto> GetHouseDetail(HouseParm parm);

        //得到房源详情
        Task<SecondHandHouseDetailDto> GetHouseDetailById(string re);
        //得到房源详情图片
        Task<List<ImageList>> GetHouseDetailImage(HouseParm parm);
        #endregion
        #region 房源搜索
        /// <summary>
        /// 根据关键词获取社区列表
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        Task<CommunityListCellDataModel> GetCommunityOutputListDataFunc(int realtyType, string filter);

        /// <summary>
        /// 社区PostModel初始化
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        Task<SearchResult> GetSearchSecondHouseResultFunc(SearchParameterModel postModel, int pageIndex);
        #endregion




        #region 验证联系人户号
        /// <summary>
        /// 验证房源联系人户号
        /// </summary>
        /// <param name="SourceID"></param>
        /// <returns></returns>
        Task<ReturnResult> GetHouseSourceContactLisDataFunc(int SourceID);
        /// <summary>
        /// 
        /// 编辑房源数据获取
        /// </summary>
        /// <returns></returns>
        Task<RootHouseDict> GetEditHousMasgDict_ChangeItemDatas();

        /// <summary>
        /// 发送跟进
        /// </summary>
        /// <returns></returns>
        Task<ReturnResult> CheckIsNeedFollowup();
        #endregion


        /// <summary>
        /// 出租编辑优化接口
        /// </summary>
        /// <param name="postModel"></param>
        /// <returns></returns>
        Task<PostReturnMasgModel> PostWithSaveEditLeaseHouseFunc(RootPostEditHouseMasgModel postModel);

        /// <summary>
        /// 出售编辑优化接口
        /// </summary>
        /// <param name="postModel"></param>
        /// <returns></returns>
        Task<PostReturnMasgModel> PostWithSaveEditSecondHouseFunc(RootPostEditHouseMasgModel postModel);

        /// <summary>
        /// 添加图片（最大10张）
        /// </summary>
        /// <param name="postModel"></param>
        /// <returns></returns>
        Task<ReturnResult> AddHouseImage(List<CreateImageInput> postModel);

        /// <summary>
        /// 添加分享
        /// </summary>
        /// <param name="miniShopData"></param>
        /// <returns></returns>
        Task<SecondMiniShopAdd> AddSecondMiniShop(MiniShopDataModel miniShopData);
        /// <summary>
        /// 添加分享
        /// </summary>
        /// <param name="miniShopData"></param>
        /// <returns></returns>
        Task<LeaseMiniShopAdd> AddLeaseMiniShop(MiniShopDataModel miniShopData);
        /// <summary>
        /// 删除房源图片（最大10张）
        /// </summary>
        /// <param name="postModel"></param>
        /// <returns></returns>
        Task<ReturnResult> DeleteHouseImage(List<DeleteImgInput> postModel);

        #endregion

      /// <summary>
      /// Declared outside every region and takes no parameters.
      /// </summary>
      Task<List<EncounterType>> GetEncounterType();
    }

}
