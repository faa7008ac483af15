/*
 * Wraps the customer-source HTTP API. Each public method builds a URL from WebApiHelper.Api plus a
 * fixed path and query values, then sends a GET or a POST through a client taken from
 * WebApiHelper.NewClient; POST bodies are UTF-8 JSON. A 200 response body is deserialized into the
 * method's result object. The methods share no state and can be called in any order. Each one
 * creates its result object before the request, so its error paths always have an object to fill.
 * Errors raised inside each try block come back on the result's ErrorMessage and usually Error
 * rather than being thrown, and GetBuyFilter alone also reacts to a 401 by prompting the user or
 * signing them out.
 */
namespace FenviVex.Services.ClientSource
{
    using FreshMvvm;
    using FenviVex.Helpers;
    using FenviVex.Models.ClientSource;
    using FenviVex.Models.ClientSource.AddClient;
    using FenviVex.Models.HouseSourceModel.AddNewHouse;
    using FenviVex.Models.HouseSourceModel;
    using FenviVex.PageModels.ClientSource;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    /// <summary>
    /// Stateless implementation of IClientSourceServices: every call gets its own client and result
    /// object, so concurrent calls do not share anything held by this class.
    /// </summary>
    public class ClientSourceServices : IClientSourceServices
    {
        /// <summary>
        /// Posts the filter object as a JSON body while the page number goes in the query string;
        /// for example, pageIndex 3 targets .../customer/all?PageIndex=3 with param as the body.
        /// </summary>
        public async Task<ClientSourceDto> GetClientSource(ClientParam param, int pageIndex)
        {
            // Built before the request so the 500 branch and the catch have an object to write to;
            // on a 200 it is replaced outright by the deserialized body.
            ClientSourceDto sourceDto = new ClientSourceDto();
            var content = "";
            try
            {
                string url = string.Format("{0}/customer/all?PageIndex={1}", WebApiHelper.Api("https://appapi.example/api"), pageIndex);
                HttpClient client = WebApiHelper.NewClient;
                string js = JsonConvert.SerializeObject(param);
                HttpContent httpContent = new StringContent(js, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, httpContent);

                // Only status 200 counts as success. Any status other than 200 and 500, such as
                // 404 or 401, falls through both branches and returns the empty DTO with no
                // ErrorMessage set.
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    // Json.NET builds a fresh object here, so nothing set on the initial sourceDto
                    // survives; after a 200, any error fields come only from the payload.
                    sourceDto = JsonConvert.DeserializeObject<ClientSourceDto>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    sourceDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                sourceDto.Error = ex;
                sourceDto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            // The catch above handles every exception, including timeouts and malformed JSON. A
            // failed call returns the DTO with ErrorMessage and Error set.
            return sourceDto;
        }


        /// <summary>
        /// 获取保护电话
        /// </summary>
        /// <returns></returns>
        public async Task<ReturnResult> GetClientContact(int? customerId)
        {
            // Same GET-and-deserialize shape as the other lookups; the customer id travels only in
            // the query string.
            ReturnResult sourceDto = new ReturnResult();
            string content = "";
            try
            {
                // customerId is nullable and string.Format renders null as an empty string, so a
                // null id sends CustomerID= with no value instead of failing locally.
                string url = string.Format("{0}/customer/contacts?CustomerID={1}", WebApiHelper.Api("https://appapi.example/api"), customerId);
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);

                // Only 200 is treated as success. Other statuses apart from 500 return the empty
                // ReturnResult without ErrorMessage.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    sourceDto = JsonConvert.DeserializeObject<ReturnResult>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    sourceDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                sourceDto.Error = ex;
                sourceDto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            // The catch above means a thrown exception returns a ReturnResult with ErrorMessage
            // and Error set.
            return sourceDto;
        }

        /// <summary>
        /// 获取客源字典
        /// </summary>
        /// <returns></returns>
        public async Task<ClientDictionartyDto> GetClientDictionary()
        {
            // The dictionary endpoint takes no parameters, so the request is a bare GET on a fixed
            // path.
            var output = new ClientDictionartyDto();
            var content = "";
            try
            {
                string url = string.Format("{0}/customer/getDisctList", WebApiHelper.Api("https://appapi.example/api"));
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);

                // On 200 the whole output is replaced by the deserialized dictionary. On 500 only
                // ErrorMessage is set, and the rest of the object stays at its defaults.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    output = JsonConvert.DeserializeObject<ClientDictionartyDto>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception)
            {
                output.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            // The catch above means a thrown exception returns an empty dictionary with
            // ErrorMessage set.
            return output;
        }

        /// <summary>
        /// 获取带看记录筛选条件
        /// </summary>
        /// <returns></returns>
        public async Task<TapLookFilterDto> GetTapLookHistoryFilter()
        {
            // Unlike most methods here, the wrapper created on this line is kept on success,
            // because the response is a bare list that is stored inside it.
            var output = new TapLookFilterDto();
            var content = "";
            try
            {
                string url = string.Format("{0}/customer/getEncounterFilter", WebApiHelper.Api("https://appapi.example/api"));
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    // The endpoint returns a JSON array rather than an object, so it is
                    // deserialized into the wrapper's output list instead of replacing the
                    // wrapper. An empty array yields an empty list, and a body of null leaves the
                    // list null.
                    output.output = JsonConvert.DeserializeObject<List<TapLookFilterItemDto>>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                // This catch reports the exception's own Message text rather than a fixed message,
                // and keeps the exception itself in Error.
                output.ErrorMessage = ex.Message;
                output.Error = ex;
            }

            return output;
        }


        /// <summary>
        /// 快速找房带看历史记录
        /// </summary>
        /// <param name="customerId"></param>
        /// <returns></returns>
        public async Task<TapLookHistoryDto> GetTapLookHistory(int customerId, int filter)
        {
            // Result type for the viewing-history list; on 200 it is replaced by the deserialized
            // body.
            var output = new TapLookHistoryDto();
            var content = "";
            try
            {
                // customerId is sent as SourceID and filter as sort; for example, (42, 1) requests
                // .../customer/getCustomerEncounter?SourceID=42&sort=1.
                string url = string.Format("{0}/customer/getCustomerEncounter?SourceID={1}&sort={2}", WebApiHelper.Api("https://appapi.example/api"), customerId, filter);
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    output = JsonConvert.DeserializeObject<TapLookHistoryDto>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                output.ErrorMessage = ex.Message;
                output.Error = ex;
            }

            return output;
        }

        /// <summary>
        /// 添加新客源
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        public async Task<ReturnResult> AddCustomer(AddClientData customer)
        {
            // Result returned to the caller; on a 200 it is replaced by the server's ReturnResult,
            // so success or failure details come from the payload.
            var output = new ReturnResult();
            var content = "";
            try
            {
                string url = string.Format("{0}/customer/addCustomer", WebApiHelper.Api("https://appapi.example/api"));
                HttpClient client = WebApiHelper.NewClient;
                // The whole AddClientData object is serialized with Json.NET's default settings
                // and sent as the request body.
                string js = JsonConvert.SerializeObject(customer);
                HttpContent httpContent = new StringContent(js, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, httpContent);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    output = JsonConvert.DeserializeObject<ReturnResult>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                output.ErrorMessage = ex.Message;
                output.Error = ex;
            }

            return output;
        }

        /// <summary>
        /// 修改客源信息
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        public async Task<ReturnResult> EditCustomer(EditCustomerDto customer)
        {
            // Same flow as AddCustomer, but the EditCustomerDto body is posted to the
            // ModifyCustomer path.
            var output = new ReturnResult();
            var content = "";
            try
            {
                string url = string.Format("{0}/customer/ModifyCustomer", WebApiHelper.Api("https://appapi.example/api"));
                HttpClient client = WebApiHelper.NewClient;
                string js = JsonConvert.SerializeObject(customer);
                HttpContent httpContent = new StringContent(js, Encoding.UTF8, "application/json");
                // The edited customer goes only in the body; the URL carries no id, so the server
                // must identify the record from fields inside EditCustomerDto.
                var response = await client.PostAsync(url, httpContent);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    output = JsonConvert.DeserializeObject<ReturnResult>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                output.ErrorMessage = ex.Message;
                output.Error = ex;
            }

            return output;
        }

        /// <summary>
        /// 获取求购客源筛选条件
        /// </summary>
        /// <returns></returns>
        public async Task<CustomerFilterDto> GetBuyFilter()
        {
            // Filter options for purchase customers. This is the only method here that handles a
            // 401 explicitly.
            var output = new CustomerFilterDto();
            var content = "";
            try
            {
                string url = string.Format("{0}/customer/getBuyFilter", WebApiHelper.Api("https://appapi.example/api"));
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);

                // Status checks run in order: 200 deserializes, 500 sets a message, 401 goes
                // through the platform-specific sign-out handling, and any other status returns
                // the empty filter unchanged.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    output = JsonConvert.DeserializeObject<CustomerFilterDto>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // On 401 the reaction depends on the platform. Android only shows an alert
                    // asking the user to sign out manually, iOS signs the user out at once, and
                    // any other runtime platform does neither.
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        // The alert is awaited, so on Android this method does not return its
                        // result until the user dismisses the dialog shown on the current main
                        // page.
                        await Application.Current.MainPage.DisplayAlert("温馨提示", "您需要重新登录才可以正常使用(我的->个人设置->退出当前账号)", "知道了");
                    }
                    else if (Device.RuntimePlatform == Device.iOS)
                    {
                        // The stored token and sign-in flag are cleared before push is
                        // unregistered and LogOut is called, so those later steps already see a
                        // signed-out state.
                        Settings.Token = "";
                        Settings.IsSighIn = false;
                        // The push service is resolved from the FreshIOC container at the point of
                        // use. The null check skips Unregister when the resolve yields null.
                        IPushService pushService = (IPushService)FreshIOC.Container.Resolve(typeof(IPushService));
                        if (pushService != null)
                            pushService.Unregister();
                        ((App)App.Current).LogOut();
                    }
                    // Every platform ends with the same server-error text in ErrorMessage, so to
                    // callers a 401 looks like an ordinary failed request.
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                output.ErrorMessage = ex.Message;
                output.Error = ex;
            }

            return output;
        }

        /// <summary>
        /// 获取租房客源筛选条件
        /// </summary>
        /// <returns></returns>
        public async Task<CustomerFilterDto> GetRentalFilter()
        {
            // Same flow as GetBuyFilter against the rental path, but without the 401 branch, so a
            // 401 here returns the empty filter with no ErrorMessage.
            var output = new CustomerFilterDto();
            var content = "";
            try
            {
                string url = string.Format("{0}/customer/getRentalFilter", WebApiHelper.Api("https://appapi.example/api"));
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    output = JsonConvert.DeserializeObject<CustomerFilterDto>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                output.ErrorMessage = ex.Message;
                output.Error = ex;
            }

            return output;
        }

        /// <summary>
        /// 客源带看
        /// </summary>
        /// <param name="customerEncounter"></param>
        /// <returns></returns>
        public async Task<ReturnResult> AddCustomerEncounter(List<CustomerEncounter> customerEncounter)
        {
            // Result of recording customer viewings; replaced by the server's ReturnResult on a
            // 200.
            var output = new ReturnResult();
            var content = "";
            try
            {
                string url = string.Format("{0}/customer/addCustomerEncounter", WebApiHelper.Api("https://appapi.example/api"));
                HttpClient client = WebApiHelper.NewClient;
                // The list is serialized as a JSON array, so an empty list posts [] and a null
                // list posts the literal null; both are still sent to the server.
                string js = JsonConvert.SerializeObject(customerEncounter);
                HttpContent httpContent = new StringContent(js, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, httpContent);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    output = JsonConvert.DeserializeObject<ReturnResult>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                output.ErrorMessage = ex.Message;
                output.Error = ex;
            }

            return output;
        }

        /// <summary>
        /// 房源带看
        /// </summary>
        /// <param name="houseEncounter"></param>
        /// <returns></returns>
        public async Task<ReturnResult> AddHouseEncounter(List<HouseTapLookRequest> houseEncounter)
        {
            // Result of recording property viewings; the request goes under the customer path even
            // though it concerns properties.
            var output = new ReturnResult();
            var content = "";
            try
            {
                string url = string.Format("{0}/customer/addRealtyEncounter", WebApiHelper.Api("https://appapi.example/api"));
                HttpClient client = WebApiHelper.NewClient;
                // Each HouseTapLookRequest becomes one element of the posted JSON array, in list
                // order.
                string js = JsonConvert.SerializeObject(houseEncounter);
                HttpContent httpContent = new StringContent(js, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, httpContent);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    output = JsonConvert.DeserializeObject<ReturnResult>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                output.ErrorMessage = ex.Message;
                output.Error = ex;
            }

            return output;
        }

        /// <summary>
        /// 获取房源保护电话
        /// </summary>
        /// <param name="realtyType"></param>
        /// <param name="contactorID"></param>
        /// <param name="customerID"></param>
        /// <param name="SourceNum"></param>
        /// <returns></returns>
        public async Task<ReturnResult> GetHouseContanctNum(int realtyType, int? contactorID, int? customerID, string SourceNum)
        {
            // Fetches the contact number for a property, identified either by a contactor or by a
            // customer.
            var output = new ReturnResult();
            var content = "";
            try
            {
                var url = "";
                // contactorID takes priority: given contactorID 5 and customerID 9, only
                // ContactorID=5 is sent. customerID is used only when contactorID is null.
                // SourceNum and realtyType, sent as SubBizType, go in both forms.
                if (contactorID.HasValue)
                    url = string.Format("{0}/customer/contactsPhoneNum1018?SubBizType={1}&SourceNum={2}&ContactorID={3}", WebApiHelper.Api("https://appapi.example/api"), realtyType, SourceNum, contactorID);
                else if (customerID.HasValue)
                    url = string.Format("{0}/customer/contactsPhoneNum1018?SubBizType={1}&SourceNum={2}&CustomerID={3}", WebApiHelper.Api("https://appapi.example/api"), realtyType, SourceNum, customerID);
                // When both ids are null, url is still an empty string at this point, and anything
                // GetAsync throws for it is handled by the catch below.
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    output = JsonConvert.DeserializeObject<ReturnResult>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    // This 500 branch uses the connection-failure text, the same one the catch
                    // uses, unlike most methods here, which use the server-error text for 500.
                    output.ErrorMessage = "服务器连接失败，请稍后重试。";
                }
            }
            catch (Exception ee)
            {
                output.Error = ee;
                output.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return output;
        }

        /// <summary>
        /// 搜索请求
        /// </summary>
        /// <param name="postModel"></param>
        /// <returns></returns>
        public async Task<ClientSourceDto> SrachClientFunc(ClientSearchInputDtoModel postModel, int pageIndex)
        {
            // Search results use the same DTO as the paged customer list, so callers can treat
            // both results alike.
            var reultModel = new ClientSourceDto();
            var content = "";
            // The URL is built before the try, so anything thrown while building it propagates to
            // the caller instead of landing in ErrorMessage.
            var url = string.Format("{0}/customer/search?PageIndex={1}", WebApiHelper.Api("https://appapi.example/api"), pageIndex);

            try
            {
                HttpClient client = WebApiHelper.NewClient;
                string js = JsonConvert.SerializeObject(postModel);
                HttpContent httpContent = new StringContent(js, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, httpContent);

                // There is no 500 branch: any status other than 200, including 500, returns the
                // empty ClientSourceDto with no ErrorMessage.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    reultModel = JsonConvert.DeserializeObject<ClientSourceDto>(content);
                }
            }
            catch (Exception ex)
            {
                reultModel.Error = ex;
                reultModel.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return reultModel;
        }

        /// <summary>
        /// 获取客源详情页数据
        /// </summary>
        /// <param name="CustomerID"></param>
        /// <returns></returns>
        public async Task<RootRentalDatailMsgInforModel> GetCustomerDetailFunc(int? CustomerID, int RealtyType)
        {
            // Detail result for one customer; on a 200 it is replaced by the deserialized body.
            var ResultDataModel = new RootRentalDatailMsgInforModel();
            var content = "";
            try
            {
                // A null CustomerID is rendered as an empty value, giving CustomerID=&RealtyType=2
                // for RealtyType 2; RealtyType is always sent.
                string url = string.Format("{0}/customer/detail?CustomerID={1}&RealtyType={2}", WebApiHelper.Api("https://appapi.example/api"), CustomerID, RealtyType);
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    ResultDataModel = JsonConvert.DeserializeObject<RootRentalDatailMsgInforModel>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    ResultDataModel.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                // The catch uses the server-error text rather than the connection-failure text, so
                // callers cannot tell a network failure from a 500 by the message.
                ResultDataModel.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                ResultDataModel.Error = ex;
            }

            return ResultDataModel;
        }

        /// <summary>
        /// Uses the detailNew path and takes a non-nullable id without a realty type, so every
        /// request carries a concrete CustomerID.
        /// </summary>
        public async Task<RootRentalDatailMsgInforModel> GetCustomerDetailById(int CustomerID)
        {
            // Same result type as GetCustomerDetailFunc, so both detail calls can feed the same
            // consumer.
            var ResultDataModel = new RootRentalDatailMsgInforModel();
            var content = "";
            try
            {
                string url = string.Format("{0}/customer/detailNew?CustomerID={1}", WebApiHelper.Api("https://appapi.example/api"), CustomerID);
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    ResultDataModel = JsonConvert.DeserializeObject<RootRentalDatailMsgInforModel>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    ResultDataModel.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                ResultDataModel.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                ResultDataModel.Error = ex;
            }

            return ResultDataModel;
        }

        /// <summary>
        /// 客源详情跟进记录数据
        /// </summary>
        /// <param name="CustomerID"></param>
        /// <returns></returns>
        public async Task<FollowUpModelCSRoot> GetCustomerDetailFollowUpListDataFunc(int? CustomerID, int pageIndex)
        {
            // One page of follow-up records; replaced by the deserialized body on a 200.
            var resultModel = new FollowUpModelCSRoot();
            var content = "";
            try
            {
                // The customer id is sent as SourceID and the page as a lowercase pageIndex key;
                // for example, (7, 2) gives .../customer/followup?SourceID=7&pageIndex=2.
                string url = string.Format("{0}/customer/followup?SourceID={1}&pageIndex={2}", WebApiHelper.Api("https://appapi.example/api"), CustomerID, pageIndex);
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    resultModel = JsonConvert.DeserializeObject<FollowUpModelCSRoot>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    resultModel.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                resultModel.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                resultModel.Error = ex;
            }

            return resultModel;
        }

        /// <summary>
        /// 客源详情机会点数据
        /// </summary>
        /// <returns></returns>
        public async Task<PkChanceItemModelCSRoot> GetFollowUpTypeDataFunc()
        {
            // The wrapper is kept on success, because the follow-up types arrive as a bare array
            // stored inside it.
            var resultModel = new PkChanceItemModelCSRoot();
            var content = "";
            try
            {
                string url = string.Format("{0}/customer/getFollowUpType", WebApiHelper.Api("https://appapi.example/api"));
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    // The JSON array is deserialized straight into an ObservableCollection
                    // assigned to Rootitems, ready for binding. A body of null leaves Rootitems
                    // null.
                    resultModel.Rootitems = JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<PkChanceItemModelCS>>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    resultModel.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                resultModel.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                resultModel.Error = ex;
            }

            return resultModel;
        }

        /// <summary>
        /// 客源详情保存机会点数据
        /// </summary>
        /// <param name="postDataModel"></param>
        /// <returns></returns>
        public async Task<AddFollowUpRoot> PostFollowUpDataFunc(AddFollowUpPostModel postDataModel)
        {
            // Result of saving a follow-up; replaced by the deserialized body on a 200.
            var resultModel = new AddFollowUpRoot();
            var content = "";

            // Built outside the try, so an exception raised here reaches the caller instead of
            // being stored in resultModel.
            string url = string.Format("{0}/customer/addfollowup", WebApiHelper.Api("https://appapi.example/api"));

            try
            {
                HttpClient client = WebApiHelper.NewClient;
                string js = JsonConvert.SerializeObject(postDataModel);
                HttpContent httpContent = new StringContent(js, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, httpContent);

                // With no 500 branch, every status other than 200 returns the empty
                // AddFollowUpRoot with no ErrorMessage.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    resultModel = JsonConvert.DeserializeObject<AddFollowUpRoot>(content);
                }
            }
            catch (Exception ex)
            {
                resultModel.Error = ex;
                resultModel.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return resultModel;
        }

        /// <summary>
        /// 判断客源详情是否需要输入带看信息
        /// </summary>
        /// <returns></returns>
        public async Task<ReturnResult> CheckIsNeedFollowup()
        {
            // Asks the server whether viewing details must be entered. The answer is whatever the
            // deserialized ReturnResult carries.
            ReturnResult output = new ReturnResult();
            var content = "";

            try
            {
                string url = string.Format("{0}/customer/CheckIsNeedCustomerEncounter", WebApiHelper.Api("https://appapi.example/api"));
                HttpClient client = WebApiHelper.NewClient;
                // A parameterless GET; the server decides the answer without any id from this
                // call.
                var response = await client.GetAsync(url);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    output = JsonConvert.DeserializeObject<ReturnResult>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    // Like GetHouseContanctNum, this 500 branch reuses the connection-failure
                    // text.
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

        /// <summary>
        /// Looks up a property by its number under the 2hand path rather than the customer path.
        /// </summary>
        public async Task<SearchHouseByNumDto> SearchHouseByNumber(string houseNumber,int realtyType)
        {
            var dto = new SearchHouseByNumDto();
            var content = "";

            try
            {
                // The request is a POST with no body, and both inputs travel in the query string;
                // for example, ("A123", 2) posts to
                // .../2hand/GetRealtyParam?realtyNum=A123&RealtyType=2.
                var url = string.Format("{0}/2hand/GetRealtyParam?realtyNum={1}&RealtyType={2}", WebApiHelper.Api("https://appapi.example/api"), houseNumber, realtyType);
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.PostAsync(url, null);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    // On 200 the whole dto is replaced by the deserialized lookup result.
                    dto = JsonConvert.DeserializeObject<SearchHouseByNumDto>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                dto.Error = ex;
            }

            return dto;
        }

        /// <summary>
        /// Customer counterpart of SearchHouseByNumber, with the same empty-body POST and the same
        /// error handling.
        /// </summary>
        public async Task<SearchCustomByNumDto> SearchCustomByNumber(string CustomNumber, int customType)
        {
            var dto = new SearchCustomByNumDto();
            var content = "";

            try
            {
                // customType is sent as BizRealtyType next to CustomerNum; for example, ("C9", 1)
                // gives .../customer/GetCustomerParam?CustomerNum=C9&BizRealtyType=1.
                var url = string.Format("{0}/customer/GetCustomerParam?CustomerNum={1}&BizRealtyType={2}", WebApiHelper.Api("https://appapi.example/api"), CustomNumber, customType);
                HttpClient client = WebApiHelper.NewClient;
                var response = await client.PostAsync(url, null);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var resultContent = await response.Content.ReadAsStringAsync();
                    content = resultContent;
                    dto = JsonConvert.DeserializeObject<SearchCustomByNumDto>(content);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                // The catch stores the exception in Error and uses the server-error text, so
                // network failures and 500s show the same message.
                dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                dto.Error = ex;
            }

            return dto;
        }
    }

}
