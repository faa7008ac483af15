/*
 * Client-side calls for a user's mini shop on the web API: reading its info, details, paged
 * listings, statistics, images and a share flag, and updating its info, title, description and
 * images. Every method except DeleteList sets the Bearer token from Settings.Token on the
 * DefaultRequestHeaders of the shared WebApiHelper.Client and calls WebApiHelper.AddJsonAccept
 * before sending, so the header state lives on one client object that all callers reuse. Each
 * method creates its result DTO first and maps a 200 to data or a success flag. It maps 400 and
 * 401 to a message from the response body, 500 to a fixed message, and any exception to Error plus
 * a connection-failure message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Debug = System.Diagnostics.Debug;
using FenviVex.Helpers;
using FenviVex.Models;
using FenviVex.PageModels.MiniShop;
using Newtonsoft.Json;

namespace FenviVex.Services.MiniShop
{
    /// <summary>
    /// No method depends on another having been called first. Each one rewrites the shared client's
    /// default Authorization header before its request, so the token sent is whatever
    /// Settings.Token holds at that moment.
    /// </summary>
    public class MiniShopMeService : IMiniShopMeService
    {
        //select mini hose information
        public async Task<Info> GetInfo()
        {

            // Created first so that failure paths have an object to fill; on a 200 it is replaced
            // by the deserialized Info.
            Info sales_list_Info = new Info();


            try
            {

                var httpClient = WebApiHelper.Client;
                // Setting the default header on the shared client, rather than on a request
                // message, changes it for every later request through that client until the next
                // method overwrites it.
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(httpClient);


                var url = string.Format("{0}/minishop/info", WebApiHelper.BaseUrl);

                var response = await httpClient.GetAsync(url);


                // Statuses other than 200, 400, 401 and 500 fall through every branch and return
                // the empty Info with no ErrorMessage.
                if ((int)response.StatusCode == 200)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    sales_list_Info = JsonConvert.DeserializeObject<Info>(responseBody);

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    sales_list_Info.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    sales_list_Info.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                // The catch also receives JSON parse failures of a 200 body, so a malformed reply
                // is reported with the same connection-failure text as a network error.
                sales_list_Info.Error = ex;
                sales_list_Info.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return sales_list_Info;

        }

        /// <summary>
        /// Sends description as the JSON body of a POST to {BaseUrl}/minishop/updateinfo; success
        /// is judged from the status code alone.
        /// </summary>
        public async Task<UpdateInfo> UpdateInfo(UpdateInfoContent description)
        {

            UpdateInfo update_info = new UpdateInfo();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(httpClient);


                var url = string.Format("{0}/minishop/updateinfo", WebApiHelper.BaseUrl);

                var content = JsonConvert.SerializeObject(description);
                // The body is UTF-8 encoded with an application/json Content-Type so that the
                // server reads it as JSON.
                var MiniContent = new StringContent(content, Encoding.UTF8, "application/json");



                var response = await httpClient.PostAsync(url, MiniContent);


                if ((int)response.StatusCode == 200)
                {



                    var responseBody = await response.Content.ReadAsStringAsync();
                    // Inside the 200 branch IsSuccessStatusCode is true, so isUpdateInfo is only
                    // ever set to true here; on any failure it keeps the value the new UpdateInfo
                    // started with.
                    update_info.isUpdateInfo = response.IsSuccessStatusCode;

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    update_info.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    update_info.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                update_info.Error = ex;
                update_info.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return update_info;

        }
        //上下架操作
        public async Task<IsSuccessfulDelete> DeleteList(int? id)
        {

            IsSuccessfulDelete delete_list = new IsSuccessfulDelete();


            try
            {

                // Uses WebApiHelper.NewClient instead of the shared Client and sets no
                // Authorization header in this method, so the request carries only the headers
                // that NewClient and AddJsonAccept supply.
                var httpClient = WebApiHelper.NewClient;

                WebApiHelper.AddJsonAccept(httpClient);


                // Concatenating a null int? yields an empty string: id 12 gives
                // {BaseUrl}/minishop/delete/12, while null gives {BaseUrl}/minishop/delete/ with
                // nothing after the slash.
                var url = string.Format("{0}/minishop/delete/", WebApiHelper.BaseUrl) + id;


                // A null HttpContent sends the POST with no body; the id travels only in the path.
                var response = await httpClient.PostAsync(url, null);


                if ((int)response.StatusCode == 200)
                {

                    // Set only on a 200, where it is true; every other outcome leaves
                    // isSuccessfulDelete at its initial value.
                    delete_list.isSuccessfulDelete = response.IsSuccessStatusCode;

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    delete_list.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    delete_list.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                delete_list.Error = ex;
                delete_list.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return delete_list;

        }
        //列表获取
        public async Task<LoadedList> GetLoadedList(int id, int pageIndex)
        {

            LoadedList loaded_list = new LoadedList();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(httpClient);


                // For example, id 2 and pageIndex 1 give
                // {BaseUrl}/minishop/list?type=2&pageIndex=1; neither value is range-checked
                // before sending.
                var url = string.Format("{0}/minishop/list?type=", WebApiHelper.BaseUrl) + id+ "&pageIndex="+pageIndex;

                var response = await httpClient.GetAsync(url);


                if ((int)response.StatusCode == 200)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    loaded_list = JsonConvert.DeserializeObject<LoadedList>(responseBody);

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    loaded_list.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    loaded_list.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                loaded_list.Error = ex;
                loaded_list.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return loaded_list;

        }
        //默认信息
        public async Task<MiniShopDetailsInfo> GetDetails(int id)
        {

            MiniShopDetailsInfo details_list = new MiniShopDetailsInfo();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(httpClient);


                var url = string.Format("{0}/minishop/", WebApiHelper.BaseUrl) + id;

                var response = await httpClient.GetAsync(url);


                if ((int)response.StatusCode == 200)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    details_list = JsonConvert.DeserializeObject<MiniShopDetailsInfo>(responseBody);

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    details_list.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    details_list.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                details_list.Error = ex;
                details_list.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return details_list;

        }
        //修改标题
        public async Task<UpdateTitle> UpdateTitleInfo(EditTitle title)
        {

            UpdateTitle update_title = new UpdateTitle();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(httpClient);


                var url = string.Format("{0}/minishop/updatetitle", WebApiHelper.BaseUrl);

                var content = JsonConvert.SerializeObject(title);
                var MiniContent = new StringContent(content, Encoding.UTF8, "application/json");



                var response = await httpClient.PostAsync(url, MiniContent);


                if ((int)response.StatusCode == 200)
                {

                    // True whenever this branch runs; failures leave isUpdate at its initial value
                    // and put the reason in ErrorMessage.
                    update_title.isUpdate = response.IsSuccessStatusCode;

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    // A 400 body is parsed as an ErrorMessages object, and only its message field
                    // becomes ErrorMessage. errorNumber is set to "400" so that callers can tell a
                    // rejected title from other failures. A 401 still passes the raw body through.
                    if ((int)response.StatusCode == 400)
                    {
                        var errorMessages = new ErrorMessages();
                        var responseBodyTiele = await response.Content.ReadAsStringAsync();
                        var responseBodyTeilDTO = responseBodyTiele;
                        // If the 400 body is not valid JSON, the deserializer throws and the outer
                        // catch reports the connection-failure message instead of the server's
                        // text.
                        errorMessages = JsonConvert.DeserializeObject<ErrorMessages>(responseBodyTeilDTO);
                        update_title.ErrorMessage = errorMessages.message;
                        update_title.errorNumber = "400";
                    }
                    else
                    {
                        update_title.ErrorMessage = await response.Content.ReadAsStringAsync();
                    }
                }
                else if ((int)response.StatusCode == 500)
                {
                    update_title.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                update_title.Error = ex;
                update_title.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return update_title;

        }
        //修改描述
        public async Task<UpdateDesc> UpdateDescInfo(EditDescribe desc)
        {

            UpdateDesc update_desc = new UpdateDesc();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(httpClient);


                var url = string.Format("{0}/minishop/updatedesc", WebApiHelper.BaseUrl);

                var content = JsonConvert.SerializeObject(desc);
                var MiniContent = new StringContent(content, Encoding.UTF8, "application/json");



                var response = await httpClient.PostAsync(url, MiniContent);


                if ((int)response.StatusCode == 200)
                {

                    update_desc.isUpdate = response.IsSuccessStatusCode;

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    if ((int)response.StatusCode == 400)
                    {
                        var errorMessages = new ErrorMessages();
                        var responseBodyDesc = await response.Content.ReadAsStringAsync();
                        var responseBodyTeilDTO = responseBodyDesc;
                        errorMessages = JsonConvert.DeserializeObject<ErrorMessages>(responseBodyTeilDTO);
                        // Takes the message field of the parsed error object, so any other fields
                        // in the 400 body are dropped.
                        update_desc.ErrorMessage = errorMessages.message;
                        update_desc.errorNumber = "400";
                    }
                    else
                    {
                        update_desc.ErrorMessage = await response.Content.ReadAsStringAsync();
                    }
                }
                else if ((int)response.StatusCode == 500)
                {
                    update_desc.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                update_desc.Error = ex;
                update_desc.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return update_desc;

        }

        /// <summary>
        /// Requests one page of time-based statistics by index; for example, pageindex 3 gives
        /// {BaseUrl}/minishop/stats/time?pageIndex=3.
        /// </summary>
        public async Task<DetailsTimeSort> GetDetailsTimeSort(int pageindex)
        {

            DetailsTimeSort Time_list = new DetailsTimeSort();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(httpClient);


                var url = string.Format("{0}/minishop/stats/time?pageIndex=", WebApiHelper.BaseUrl)+pageindex;


                var response = await httpClient.GetAsync(url);


                if ((int)response.StatusCode == 200)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    // The whole DetailsTimeSort, including any paging data the server sends, comes
                    // from this single deserialization.
                    Time_list = JsonConvert.DeserializeObject<DetailsTimeSort>(responseBody);

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    Time_list.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    Time_list.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                Time_list.Error = ex;
                Time_list.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return Time_list;

        }

        /// <summary>
        /// Same as GetDetailsTimeSort against stats/visit; for example, pageindex 1 gives
        /// {BaseUrl}/minishop/stats/visit?pageIndex=1.
        /// </summary>
        public async Task<DetailsVisitSort> GetDetailsVisitSort(int pageindex)
        {

            DetailsVisitSort Visit_list = new DetailsVisitSort();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(httpClient);


                var url = string.Format("{0}/minishop/stats/visit?pageIndex=", WebApiHelper.BaseUrl) + pageindex;


                var response = await httpClient.GetAsync(url);


                if ((int)response.StatusCode == 200)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    Visit_list = JsonConvert.DeserializeObject<DetailsVisitSort>(responseBody);

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    Visit_list.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    Visit_list.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                Visit_list.Error = ex;
                Visit_list.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return Visit_list;

        }

        /// <summary>
        /// Reads community data from the 2hand path rather than the minishop one, using the same
        /// token and status handling.
        /// </summary>
        public async Task<CommunityInfoById> GetCommunityInfoById(int? communityID)
        {

            CommunityInfoById community = new CommunityInfoById();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);


                WebApiHelper.AddJsonAccept(httpClient);


                // A null communityID becomes an empty string in the concatenation, giving
                // ...GetCommunityInfoById?communityID= with no value.
                var url = string.Format("{0}/2hand/GetCommunityInfoById?communityID=", WebApiHelper.BaseUrl) + communityID;

                var response = await httpClient.GetAsync(url);


                if ((int)response.StatusCode == 200)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    community = JsonConvert.DeserializeObject<CommunityInfoById>(responseBody);

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    community.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    community.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                community.Error = ex;
                community.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return community;

        }
        //删除图片
        public async Task<DeleteImg> PostDeleteImg(List<int> ImgIdList)
        {

            DeleteImg delete_img = new DeleteImg();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(httpClient);


                var url = string.Format("{0}/minishop/deleteImage", WebApiHelper.BaseUrl);


                // The list is serialized as a bare JSON array, so ids 4 and 9 are sent as [4,9];
                // an empty list is sent as [].
                var content = JsonConvert.SerializeObject(ImgIdList);
                var MiniContent = new StringContent(content, Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(url, MiniContent);


                if ((int)response.StatusCode == 200)
                {

                    // Set only on a 200; the reply body is not parsed.
                    delete_img.isdelete = response.IsSuccessStatusCode;


                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    delete_img.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    delete_img.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                delete_img.Error = ex;
                delete_img.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return delete_img;

        }
        //新增图片
        public async Task<AddImg> PostAddImg(MiniHouseImg minihouseimg)
        {

            AddImg add_img = new AddImg();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);

                WebApiHelper.AddJsonAccept(httpClient);


                var url = string.Format("{0}/minishop/AddImage", WebApiHelper.BaseUrl);


                var content = JsonConvert.SerializeObject(minihouseimg);
                var MiniContent = new StringContent(content, Encoding.UTF8, "application/json");



                var response = await httpClient.PostAsync(url, MiniContent);


                if ((int)response.StatusCode == 200)
                {
                    add_img.isAddImg = response.IsSuccessStatusCode;
                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    
                        // For 400 and 401 the raw body is passed through unparsed, unlike the
                        // title and description updates.
                        add_img.ErrorMessage = await response.Content.ReadAsStringAsync();
                    
                }
                else if ((int)response.StatusCode == 500)
                {
                    add_img.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                add_img.Error = ex;
                add_img.ErrorMessage = "服务器连接失败，请稍后重试。";


            }

            return add_img;

        }

        //获取小店图片列表
        public async Task<MiniShopImageList> GetImages(int minihuoseid)
        {

            MiniShopImageList image_list = new MiniShopImageList();
            // Replaced by the deserialized collection on a 200; on any other path imageinfo is
            // never assigned from it.
            ObservableCollection<ImageInfo> mini_class = new ObservableCollection<ImageInfo>();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);
                WebApiHelper.AddJsonAccept(httpClient);


                // For example, minihuoseid 5 gives {BaseUrl}/minishop/GetImages?MiniHouseId=5.
                var url = string.Format("{0}/minishop/GetImages?MiniHouseId=", WebApiHelper.BaseUrl) + minihuoseid;


                var response = await httpClient.GetAsync(url);
                
                

                if ((int)response.StatusCode == 200)
                {
                    
                    
                    var responseBody = await response.Content.ReadAsStringAsync();
                    mini_class = JsonConvert.DeserializeObject<ObservableCollection<ImageInfo>>(responseBody);
                    image_list.imageinfo = mini_class;


                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    image_list.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    image_list.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                image_list.Error = ex;
                image_list.ErrorMessage = "服务器连接失败，请稍后重试。";

            }

            return image_list;

        }
        //getshatbool
        public async Task<ShareBool> GetIsSharBool()
        {

            ShareBool share_bool = new ShareBool();
            ObservableCollection<ImageInfo> mini_class = new ObservableCollection<ImageInfo>();


            try
            {

                var httpClient = WebApiHelper.Client;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);
                WebApiHelper.AddJsonAccept(httpClient);


                var url = string.Format("{0}/minishop/CommonBool", WebApiHelper.BaseUrl);


                var response = await httpClient.GetAsync(url);



                if ((int)response.StatusCode == 200)
                {


                    var responseBody = await response.Content.ReadAsStringAsync();
                    // The body must be a bare JSON true or false; any other body makes the
                    // deserializer throw, and the catch reports it as a connection failure.
                    share_bool.IsShareBool = JsonConvert.DeserializeObject<bool>(responseBody);


                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    share_bool.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    share_bool.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                share_bool.Error = ex;
                share_bool.ErrorMessage = "服务器连接失败，请稍后重试。";

            }

            return share_bool;

        }
    }
}
