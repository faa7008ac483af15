/*
 * Client for the user's "Me" section: update checks, message summaries and category lists,
 * feedback, avatar change, follow-ups, viewings, upload settings and identity certification, all
 * sent to Constants.WebApi and parsed with Newtonsoft.Json. Each method builds a URL, sends one
 * GET or POST and deserializes a 200 body into its model; most swallow exceptions and return an
 * empty model, while some put server text or a fixed message into ErrorMessage and the exception
 * into Error. Two list methods replace a public ObservableCollection property and return that same
 * instance, so a caller holding an earlier collection does not see the new data. Three
 * certification and settings methods set a bearer token from Settings.Token on
 * WebApiHelper.Client; the rest use WebApiHelper.NewClient.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using FenviVex.Common;
using FenviVex.Helpers;
using FenviVex.Models;
using FenviVex.Models.MimShopModel;
using FenviVex.Models.Comman;
using FenviVex.Models.User;
using Newtonsoft.Json;
using Xamarin.Forms;
using SQLite;
using System.Collections.ObjectModel;
using FenviVex.PageModels.Me;

namespace FenviVex.Services
{
    public class MeService : IMeService
    {

        // 我的消息——消息列表数据源
        public ObservableCollection<MessagesItem> MassListVDatas
        {
            // Replaced with a new collection at the start of every GetMyMassListDatas call, which
            // also returns it.
            get;
            set;
        }

        // 我的消息——购房参照
        public ObservableCollection<OffHouseResModel> OffHouseResListVDatas
        {
            get;
            set;
        }

        // 我的消息——系统公告
        public ObservableCollection<SystemOfAnnouncementModel> ScheduleOfDayListVDatas
        {
            get;
            set;
        }

        // 我的消息——过程报备
        public ObservableCollection<ProgressReportModel> ProgressReportListVDatas
        {
            // Replaced and filled by GetProgressReportListDatas, which returns this same instance.
            get;
            set;
        }

        // 我的消息——系统公告
        public ObservableCollection<SystemOfAnnouncementModel> SysOfAnnoucementListVDatas
        {
            get;
            set;
        }

        // 我的消息——系统通知
        public NewMessageData newMessage
        {
            get;
            set;
        }

        public SQLiteConnection conn
        {
            get;
            set;
        }

        /// <summary>
        /// 检查更新并升级
        /// </summary>
        /// <param name="platform">平台</param>
		/// <param name="currentVersion">当前版本</param>
        async Task<CheckUpdateModel> IMeService.GoUpdateAndDownload(int platform, string currentVersion)
        {
            // Explicit interface implementation, so it is reachable only through an IMeService
            // reference. A non-200 reply returns an empty CheckUpdateModel with no ErrorMessage.
            var output = new CheckUpdateModel();
            string result = "";

            try
            {
                // Both values go into the query as-is; for example platform 1 and version "2.0"
                // give .../appversions/checkVersion?platform=1&currentVersion=2.0.
                var api = string.Format("{0}/{1}?platform={2}&currentVersion={3}", Constants.WebApi, "appversions/checkVersion", platform, currentVersion);
                var client = WebApiHelper.NewClient;
                var response = await client.GetAsync(api);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    response.EnsureSuccessStatusCode();
                    result = await response.Content.ReadAsStringAsync();
                    output = JsonConvert.DeserializeObject<CheckUpdateModel>(result);
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether a failed connection or JSON that cannot be parsed, is
                // reported with the fixed server-error message; the exception itself is not kept.
                output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
            }
            return output;
        }

        /// <summary>
        /// 获取我的消息首页数据
        /// </summary>
        public async Task<ObservableCollection<MessagesItem>> GetMyMassListDatas()
        {
            // The property is replaced before the request, so on failure the caller gets an empty
            // collection, or one holding only the items added before the failure.
            MassListVDatas = new ObservableCollection<MessagesItem>();
            var root = new Root();
            string result = "";
            try
            {
                var api = string.Format("{0}/{1}", Constants.WebApi, "messages/summary");

                var client = WebApiHelper.NewClient;

                var response = await client.GetAsync(api);

                // A non-success status throws here and ends in the empty catch, so the caller just
                // sees an empty list.
                response.EnsureSuccessStatusCode();
                result = await response.Content.ReadAsStringAsync();

                root = JsonConvert.DeserializeObject<Root>(result);

                for (var i = 0; i < root.summary.Count; i++)
                {
                    var item = root.summary[i];
                    // A category with no summary text gets a single space for both summary and
                    // time, so the row shows blank text instead of null; time is kept only when
                    // summary is present. For example summary "" and time "10:00" give summary " "
                    // and time " ".
                    MassListVDatas.Add(new MessagesItem { category = item.category, summary = string.IsNullOrEmpty(item.summary) ? " " : item.summary, time = string.IsNullOrEmpty(item.summary) ? " " : item.time, isNews = item.isNews });
                }
            }
            catch (Exception ex)
            {
            }

            return MassListVDatas;
        }

        /// <summary>
        /// 购房参照列表
        /// </summary>
        public async Task<ObservableCollection<OffHouseResModel>> GetOffHouseListDatas(string category, int pageIndex)
        {
            // Builds display rows for one page of a message category; unlike the other list
            // methods, the result is not stored on a service property.
            var output = new ObservableCollection<OffHouseResModel>();
            var root = new RootSystemOfOffHouseModel();
            string result = "";

            try
            {
                var api = string.Format("{0}/{1}?category={2}&pageIndex={3} ", Constants.WebApi, "messages", category, pageIndex);
                var client = WebApiHelper.NewClient;
                var response = await client.GetAsync(api);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {

                    result = await response.Content.ReadAsStringAsync();
                    root = JsonConvert.DeserializeObject<RootSystemOfOffHouseModel>(result);
                    foreach (var item in root.messages)
                    {
                        Color extra_1_color = Color.FromHex("#58c1fc");
                        // extra1 holds the property type label; three known labels each get their
                        // own tag colour and any other value keeps the default, which matches the
                        // initial value set above.
                        switch (item.extra1)
                        {
                            case "住宅":
                                extra_1_color = Color.FromHex("#16d998");
                                break;
                            case "别墅":
                                extra_1_color = Color.FromHex("#9f7be7");
                                break;
                            case "商铺":
                                extra_1_color = Color.FromHex("#199ed8");
                                break;
                            default:
                                extra_1_color = Color.FromHex("#58c1fc");
                                break;
                        }

                        // Maps API fields to view fields: the time is reformatted by
                        // UIFactory.SetTimeFormat and BottomPriceLabStr is filled from
                        // externalUrl.
                        var temporaryVariableModel = new OffHouseResModel
                        {
                            CenterDetailLabStr = item.title,
                            HouseTypeBtnTittleStr = item.extra1,
                            HouseTypeBtnTintColocr = extra_1_color,
                            TimeLabelStr = UIFactory.SetTimeFormat(item.time),
                            BottomDetailLabStr = item.content,
                            BottomPriceLabStr = item.externalUrl
                        };

                        output.Add(temporaryVariableModel);
                    }
                    // On 200 the filled list returns here; other statuses fall through to the
                    // empty list, and an exception in the loop returns whatever rows were added
                    // before it.
                    return output;
                }
            }
            catch (Exception ex)
            {

            }

            return output;
        }

        /// <summary>
        /// 获取系统公告数据源
        /// </summary>
        async Task<RootSystemOfAnnouncementModel> IMeService.GetSysOfAnnouncementListDatas(int pageIndex)
        {

            // Explicit interface implementation, reachable only through IMeService; other statuses
            // and exceptions return an empty RootSystemOfAnnouncementModel.
            var output = new RootSystemOfAnnouncementModel();
            string result = "";

            try
            {
                var datas_api = string.Format("{0}/{1}?pageIndex={2}", Constants.WebApi, "announcements/all", pageIndex);
                var datas_client = WebApiHelper.NewClient;
                var response = await datas_client.GetAsync(datas_api);


                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {

                    result = await response.Content.ReadAsStringAsync();

                    output = JsonConvert.DeserializeObject<RootSystemOfAnnouncementModel>(result);
                    return output;
                }
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // On 401 the user is shown an alert on the current main page, awaited before
                    // returning the empty model; unlike GetNewMwssageNumber, the stored token and
                    // sign-in flag are left as they are.
                    await Application.Current.MainPage.DisplayAlert("温馨提示", "您需要重新登录才可以正常使用", "知道了");
                    return output;
                }
            }
            catch (Exception ex)
            {

            }

            return output;
        }

        /// <summary>
        /// 获取运营通告数据源
        /// </summary>
        public async Task<RootScheduleOfDayModel> GetOtherMessageData(string category, int pageIndex)
        {
            // ScheduleOfDayListVDatas is reset to an empty collection here but not filled; the
            // page data is returned inside RootScheduleOfDayModel instead.
            ScheduleOfDayListVDatas = new ObservableCollection<SystemOfAnnouncementModel>();

            var output = new RootScheduleOfDayModel();
            string result = "";

            try
            {
                // Same messages endpoint as the other category lists; the category string chooses
                // which kind of message the page holds and pageIndex chooses the page.
                var api = string.Format("{0}/{1}?category={2}&pageIndex={3} ", Constants.WebApi, "messages", category, pageIndex);

                var client = WebApiHelper.NewClient;
                var response = await client.GetAsync(api);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();

                    output = JsonConvert.DeserializeObject<RootScheduleOfDayModel>(result);
                }
            }
            catch (Exception ex)
            {

            }

            // Non-200 statuses and exceptions give an empty RootScheduleOfDayModel with no error
            // information.
            return output;
        }

        /// <summary>
        /// 获取过程报备数据源
        /// </summary>
        public async Task<ObservableCollection<ProgressReportModel>> GetProgressReportListDatas(string category, int pageIndex)
        {
            // Reset before the request; because the method returns this same property, a failure
            // yields an empty or partly filled list.
            ProgressReportListVDatas = new ObservableCollection<ProgressReportModel>();

            var root = new RootProgressReportModel();
            string result = "";

            try
            {
                var api = string.Format("{0}/{1}?category={2}&pageIndex={3}", Constants.WebApi, "messages", category, pageIndex);

                var client = WebApiHelper.NewClient;
                var response = await client.GetAsync(api);

                // Non-success statuses throw here into the empty catch.
                response.EnsureSuccessStatusCode();
                result = await response.Content.ReadAsStringAsync();

                root = JsonConvert.DeserializeObject<RootProgressReportModel>(result);

                foreach (var item in root.messages)
                {
                    // Each item is copied with its time reformatted by UIFactory.SetDatetime; the
                    // other fields pass through unchanged.
                    ProgressReportListVDatas.Add(new ProgressReportModel
                    {
                        title = item.title,
                        content = item.content,
                        time = UIFactory.SetDatetime(item.time),
                        extra1 = item.extra1,
                        externalUrl = item.externalUrl,
                        internalUrl = item.internalUrl,
                        id = item.id
                    });
                }
            }
            catch (Exception ex)
            {
            }

            return ProgressReportListVDatas;
        }

        /// <summary>
        /// 得到图片服务器的链接字符串
        /// </summary>
        public async Task<PostImgConnModel> GetConnStrFunc()
        {
            // Upload settings for image storage; a non-200 reply or an exception returns an empty
            // PostImgConnModel with no error fields set.
            var output = new PostImgConnModel();
            string result = "";
            try
            {
                var api = string.Format("{0}/{1}", Constants.WebApi, "user/uploadSettings");

                var client = WebApiHelper.NewClient;

                var response = await client.GetAsync(api);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();
                    output = JsonConvert.DeserializeObject<PostImgConnModel>(result);
                }
            }
            catch (Exception ex)
            {
            }

            return output;

        }

        /// <summary>
        /// 意见反馈保存
        /// </summary>
        public async Task<FeedBack> SaveFeedBack(PostFeedBackModel postModelparm)
        {
            FeedBack feedBack_parm = new FeedBack();
            string result = "";
            // The URL is built outside the try, so it is formed before any request is attempted.
            var api = string.Format("{0}/{1}", Constants.WebApi, "feedback/new");

            try
            {
                var client = WebApiHelper.NewClient;
                var content = JsonConvert.SerializeObject(postModelparm);

                HttpContent httpContent = new StringContent(content, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(api, httpContent);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();
                    feedBack_parm = JsonConvert.DeserializeObject<FeedBack>(result);
                }
                else
                {
                    // Any non-200 status, not only 400 or 401, puts the raw reply body into
                    // ErrorMessage, so a non-empty ErrorMessage marks failure for the caller.
                    feedBack_parm.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception ex)
            {
                // Connection errors, timeouts and JSON that cannot be parsed all land here with
                // the fixed connection-failure message and the exception kept in Error.
                feedBack_parm.Error = ex;
                feedBack_parm.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return feedBack_parm;

        }
        /// <summary>
        /// 更改头像
        /// </summary>
        public async Task<UserHeadDto> ChangeHead(string url)
        {
            var output = new UserHeadDto();
            string result = "";

            try
            {
                var client = WebApiHelper.NewClient;
                // The new avatar URL travels as a query parameter of an empty-body POST and is
                // inserted as-is.
                var api = string.Format("{0}/{1}?url={2}", Constants.WebApi, "user/avatar", url);

                var postResponse = await client.PostAsync(api, null);
                // A non-2xx status throws here, so the catch reports the connection-failure
                // message together with the exception.
                postResponse.EnsureSuccessStatusCode();

                if (postResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await postResponse.Content.ReadAsStringAsync();
                    // The reply body is read but not parsed; success is signalled by IsSucess, and
                    // the sent URL is saved in Settings.Head so the locally stored avatar matches
                    // without another request.
                    output.IsSucess = true;
                    output.AvatarUrl = url;
                    Settings.Head = url;
                    return output;
                }
                if (postResponse.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    output.ErrorMessage = await postResponse.Content.ReadAsStringAsync();
                    return output;
                }

                if (postResponse.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器连接失败，请稍后重试。";
                }
            }
            catch (Exception ex)
            {
                output.Error = ex;
                output.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return output;
        }



        #region //上传头像

        /// <summary>
        /// Posts the bytes as one multipart part with an attachment disposition and a fixed file
        /// name, then returns the reply body. There is no catch, so a non-success status or a
        /// network error propagates to the caller.
        /// </summary>
        private static async Task<string> UploadImage(byte[] bytes, string result, string api)
        {
            var client = WebApiHelper.NewClient;
            var byteArrayContent = new ByteArrayContent(bytes);
            byteArrayContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
            {
                FileName = "default.png" //文件名称
            };

            var multipartFormDataContent = new MultipartFormDataContent();
            multipartFormDataContent.Add(byteArrayContent);

            var response = await client.PostAsync(api, multipartFormDataContent);
            response.EnsureSuccessStatusCode();
            result = await response.Content.ReadAsStringAsync();
            return result;
        }
        #endregion

        /// <summary>
        /// 我的跟进
        /// </summary>
        public async Task<MeFollowUpPageModel.MyFollowUpResult> GetMyFollowup(int key, int pageindex)
        {
            MeFollowUpPageModel.MyFollowUpResult output = new MeFollowUpPageModel.MyFollowUpResult();
            var result = "";
            try
            {
                // key is sent as the sort parameter; for example key 1 and pageindex 2 give
                // .../2hand/myFollowUp?sort=1&pageIndex=2.
                var datas_api = string.Format("{0}/{1}?sort={2}&pageIndex={3}", Constants.WebApi, "2hand/myFollowUp", key, pageindex);

                var datas_client = WebApiHelper.NewClient;
                var response = await datas_client.GetAsync(datas_api);

                // A non-success status throws into the empty catch, so failures give an empty
                // MyFollowUpResult.
                response.EnsureSuccessStatusCode();


                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();
                    output = JsonConvert.DeserializeObject<MeFollowUpPageModel.MyFollowUpResult>(result);

                }
            }
            catch (Exception ex)
            {
            }
            return output;

        }
        /// <summary>
        /// 我的拉看
        /// </summary>
        public async Task<MeLookUpPageModel.MyTapLookResult> GetMyTapLook(int key, int pageindex)
        {
            MeLookUpPageModel.MyTapLookResult output = new MeLookUpPageModel.MyTapLookResult();
            try
            {
                // Same sort and pageIndex paging as GetMyFollowup, against the customer encounter
                // endpoint; failures return an empty MyTapLookResult.
                var datas_api = string.Format("{0}/{1}?sort={2}&pageIndex={3}", Constants.WebApi, "customer/getMyCustomerEncounter", key, pageindex);
                var datas_client = WebApiHelper.NewClient;
                var response = await datas_client.GetAsync(datas_api);
                response.EnsureSuccessStatusCode();
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    output = JsonConvert.DeserializeObject<MeLookUpPageModel.MyTapLookResult>(result);
                }

            }
            catch (Exception ex)
            {
            }
            return output;
        }

        /// <summary>
        /// 得到SIS图片服务器的链接字符串
        /// </summary>
        public async Task<SISBlobSettingsOutput> GetSisConnStrFunc()
        {
            // Same pattern as GetConnStrFunc, but for the SIS upload settings endpoint; failures
            // return an empty SISBlobSettingsOutput.
            var output = new SISBlobSettingsOutput();
            string result = "";
            try
            {
                var api = string.Format("{0}/{1}", Constants.WebApi, "user/sisUploadSettings");

                var client = WebApiHelper.NewClient;

                var response = await client.GetAsync(api);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();
                    output = JsonConvert.DeserializeObject<SISBlobSettingsOutput>(result);
                }
            }
            catch (Exception ex)
            {
            }

            return output;
        }

        /// <summary>
        /// 获取实名认证数据
        /// </summary>
        public async Task<RealNameStatuOutPut> GetAuthenticationStatus()
        {
            // A non-200 reply or an exception returns the default RealNameStatuOutPut with no
            // error information.
            var output = new RealNameStatuOutPut();
            string result = "";
            try
            {
                var api = string.Format("{0}/{1}", Constants.WebApi, "user/GetAuthenticationStatus");
                var client = WebApiHelper.NewClient;
                var response = await client.GetAsync(api);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();
                    output = JsonConvert.DeserializeObject<RealNameStatuOutPut>(result);
                }
            }
            catch (Exception ex)
            {
            }

            return output;
        }





        /// <summary>
        /// 查看人证信息
        /// </summary>
        public async Task<CerCateOutputDto> GetCerCateOutputDto()
        {
            var cer_cate = new CerCateOutputDto();

            try
            {
                var client = WebApiHelper.Client;

                // The bearer token from Settings.Token is written into the client's default
                // headers, so it applies to this request and to later ones made with the same
                // client object.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(client);

                var datas_api = string.Format("{0}/{1}", Constants.WebApi, "user/GetCertificates");

                var response = await client.GetAsync(datas_api);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();

                    cer_cate = JsonConvert.DeserializeObject<CerCateOutputDto>(result);
                    return cer_cate;
                }
                // 400 and 401 reply bodies go into ErrorMessage as-is, a 500 gets a fixed message,
                // and any other status returns the empty model with no message.
                if (response.StatusCode == System.Net.HttpStatusCode.BadRequest ||
                    response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    cer_cate.ErrorMessage = await response.Content.ReadAsStringAsync();
                    return cer_cate;
                }

                if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    cer_cate.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                // Connection errors and JSON that cannot be parsed keep the exception in Error
                // along with the fixed connection-failure message.
                cer_cate.Error = ex;
                cer_cate.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return cer_cate;

        }
        /// <summary>
        /// 上传人证信息
        /// </summary>
        public async Task<UploadStatus> UploadAuthenticationInformation(string peoplePicture, string cardPicture)
        {
            var upload_status = new UploadStatus();

            try
            {
                var client = WebApiHelper.Client;

                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(client);

                // Both picture strings are appended to the query as-is; for example "a.jpg" and
                // "b.jpg" give .../user/AddCertificates?peoplePicture=a.jpg&cardPicture=b.jpg. The
                // POST itself has an empty body.
                var datas_api = string.Format("{0}/{1}?peoplePicture=", Constants.WebApi, "user/AddCertificates")
                                + peoplePicture + "&cardPicture=" + cardPicture;

                var response = await client.PostAsync(datas_api, null);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();

                    upload_status = JsonConvert.DeserializeObject<UploadStatus>(result);
                    return upload_status;
                }
                if (response.StatusCode == System.Net.HttpStatusCode.BadRequest ||
                    response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // As in GetCerCateOutputDto, 400 and 401 bodies become ErrorMessage, a 500
                    // gets a fixed message, and other statuses return an empty UploadStatus.
                    upload_status.ErrorMessage = await response.Content.ReadAsStringAsync();
                    return upload_status;
                }

                if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    upload_status.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                upload_status.Error = ex;
                upload_status.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return upload_status;
        }

        /// <summary>
        /// 得到图片服务器的链接字符串
        /// </summary>
        public async Task<ConfigurationModel> GetConfiguration()
        {
            // This local conn hides the class's SQLiteConnection property of the same name, so the
            // property is not touched in this method.
            ConfigurationModel conn = new ConfigurationModel();

            try
            {
                var client = WebApiHelper.Client;

                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(client);

                var datas_api = string.Format("{0}/{1}", Constants.WebApi, "user/authUploadSettings");

                var response = await client.GetAsync(datas_api);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();

                    conn = JsonConvert.DeserializeObject<ConfigurationModel>(result);
                    return conn;
                }
                // Same status handling as the other token-based calls: the 400 or 401 body goes
                // into ErrorMessage, a 500 gets a fixed message, and any other status returns the
                // empty model.
                if (response.StatusCode == System.Net.HttpStatusCode.BadRequest ||
                    response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    conn.ErrorMessage = await response.Content.ReadAsStringAsync();
                    return conn;
                }

                if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    conn.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                conn.Error = ex;
                conn.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return conn;

        }

    }
}
