using System.Threading.Tasks;

namespace FenviVex.Services
{
    using FenviVex.Models;
    using FenviVex.Models.User;

    using System.Collections.ObjectModel;
    using FenviVex.Models.MimShopModel;
    using FenviVex.Models.Comman;
    using FenviVex.PageModels.Me;

    /// <summary>
    /// Profile service: feedback, avatar change, message lists, schedule lists, the update check,
    /// real-name verification and configuration. The avatar change has three steps that run in
    /// order: GetConnStrFunc, then GetSisConnStrFunc, then ChangeHead with the URL the image got
    /// once saved to the server. The message and schedule lists are paged by pageIndex and selected
    /// by a category string or an int key.
    /// </summary>
    public interface IMeService
    {
        /// <summary>
        /// 意见反馈
        /// </summary>
        /// <param name="postModelparm"></param>
        /// <returns></returns>
        Task<FeedBack> SaveFeedBack(PostFeedBackModel postModelparm);

        #region 修改个人头像

        /// <summary>
        /// 修改个人头像 1
        //根据不同token获得
        /// </summary>
        /// <returns></returns>
        Task<PostImgConnModel> GetConnStrFunc();

        /// <summary>
        /// 修改个人头像 2
        /// 获取sis Blob链接
        /// </summary>
        /// <returns></returns>
        Task<SISBlobSettingsOutput> GetSisConnStrFunc();
        /// <summary>
        /// 修改个人头像 3
        /// 保存图片
        /// </summary>
        /// <param name="url">保存至服务器后得到的图片url</param>
        /// <returns></returns>
        Task<UserHeadDto> ChangeHead(string url);
        #endregion

        /// <summary>
        /// 获取我的消息
        /// </summary>
        /// <returns></returns>
        Task<ObservableCollection<MessagesItem>> GetMyMassListDatas();
        #region 房源消息（收藏，发布）
        //房源不推荐
        /// <summary>
        /// 收藏类
        /// </summary>
        /// <param name="category"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        Task<ObservableCollection<OffHouseResModel>> GetOffHouseListDatas(
            string category,
            int pageIndex);

        #endregion

        /// <summary>
        /// 获取系统公告消息列表
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        Task<RootSystemOfAnnouncementModel> GetSysOfAnnouncementListDatas(int pageIndex);

        #region 其他消息

        /// <summary>
        /// 获取其他消息的列表数据
        /// </summary>
        /// <param name="category"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        Task<RootScheduleOfDayModel> GetOtherMessageData(
                                                string category,
                                                int pageIndex);
        #endregion

        #region 新房报备消息
        /// <summary>
        /// 获取新房报备消息-成交奖励/成交佣金
        /// </summary>
        /// <returns></returns>
        Task<ObservableCollection<ProgressReportModel>> GetProgressReportListDatas(
            string category, 
            int pageIndex);
        #endregion

        #region 我的日程用到的三个接口

        /// <summary>
        /// 获取我的日程-我的回访列表
        /// </summary>
        /// <param name="key"></param>
        /// <param name="pageindex"></param>
        /// <returns></returns>
        Task<MeFollowUpPageModel.MyFollowUpResult> GetMyFollowup(int key, int pageindex);

        /// <summary>
        /// 获取我的日程-轻拍带看列表
        /// </summary>
        /// <param name="key"></param>
        /// <param name="pageindex"></param>
        /// <returns></returns>
        Task<MeLookUpPageModel.MyTapLookResult> GetMyTapLook(int key, int pageindex);
        #endregion

        /// <summary>
        /// 获取最新版本本
        /// </summary>
        /// <param name="platform"></param>
        /// <param name="currentVersion"></param>
        /// <returns>json数据类型模型</returns>
        Task<CheckUpdateModel> GoUpdateAndDownload(int platform, string currentVersion);


        #region 实名认证
        /// <summary>
        /// 获取认证状态
        /// </summary>
        /// <returns></returns>
        Task<RealNameStatuOutPut> GetAuthenticationStatus();

        /// <summary>
        /// 上传认证图片
        /// </summary>
        /// <param name="peoplePicture"></param>
        /// <param name="cardPicture"></param>
        /// <returns></returns>
         Task<UploadStatus> UploadAuthenticationInformation(string peoplePicture, string cardPicture);

        /// <summary>
        /// 获取身份证类型
        /// </summary>
        /// <returns></returns>
        Task<CerCateOutputDto> GetCerCateOutputDto();
        #endregion

        /// <summary>
        /// 获取配置
        /// </summary>
        /// <returns></returns>
        Task<ConfigurationModel> GetConfiguration();
    }
}
