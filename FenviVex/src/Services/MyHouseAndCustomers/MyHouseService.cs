/*
 * Fetches the current user's house data from the web API: the second-hand filter options, the
 * rental filter options, and a paged list of their listings. Each method sets a bearer token from
 * Settings.Token on the shared WebApiHelper.Client and asks for JSON. It then sends its request
 * and deserializes a 200 response into its DTO. Failures never propagate: error statuses and
 * exceptions are recorded in the returned DTO's ErrorMessage and Error fields, so callers must
 * check those instead of catching.
 */
using FenviVex.Helpers;
using FenviVex.Models.HouseSourceModel;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace FenviVex.Services.MyHouseAndCustomers
{
    public class MyHouseService : IMyHouseService
    {
        /// <summary>
        /// 验收通过后的二手房筛选数据
        /// </summary>
        /// <returns></returns>
        public async Task<GetMySecondHandHouseFilterDto> GetSecondScreening()
        {
            // Created up front so every non-success path still returns an object that can carry
            // ErrorMessage; on a 200 it is replaced wholesale by the deserialized object.
            var second_info = new GetMySecondHandHouseFilterDto();
            var client = WebApiHelper.Client;

            try
            {
                var Token = Settings.Token;
                // The header is written to the shared client's default headers, so it stays in
                // force for every later request made through WebApiHelper.Client, whoever makes
                // it.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
                WebApiHelper.AddJsonAccept(client);

                string _Url_GET = string.Format("{0}/2hand/mySecondFilters", WebApiHelper.API_Url);
                HttpResponseMessage response = await client.GetAsync(_Url_GET);

                // Only 200 counts as success; statuses not tested below, such as 403 or 404, match
                // no branch and return an empty DTO with ErrorMessage left unset.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    second_info = Newtonsoft.Json.JsonConvert.DeserializeObject<GetMySecondHandHouseFilterDto>(content);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest
                      || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // For 400 and 401 the raw response body becomes the message shown to the
                    // caller.
                    second_info.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    second_info.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                // Network failures and JSON deserialization errors both land here. Either way the
                // exception is kept in Error and the fixed connection-failure message replaces any
                // earlier text.
                second_info.Error = ex;
                second_info.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return second_info;
        }

        /// <summary>
        /// 验收通过后的租房筛选数据
        /// </summary>
        /// <returns></returns>
        public async Task<GetMyRentalHouseFilterDto> GetRentalScreening()
        {
            // Same request-and-error pattern as GetSecondScreening, against the rental filter
            // endpoint.
            var rental_info = new GetMyRentalHouseFilterDto();
            var client = WebApiHelper.Client;

            try
            {
                var Token = Settings.Token;
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
                WebApiHelper.AddJsonAccept(client);

                string _Url_GET = string.Format("{0}/2hand/myRentalFilters", WebApiHelper.API_Url);
                HttpResponseMessage response = await client.GetAsync(_Url_GET);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    rental_info = Newtonsoft.Json.JsonConvert.DeserializeObject<GetMyRentalHouseFilterDto>(content);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest
                      || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    rental_info.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    rental_info.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                rental_info.Error = ex;
                rental_info.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return rental_info;
        }

        /// <summary>
        /// 获取我的房源列表
        /// </summary>
        /// <returns></returns>
        public async Task<SeondHandHouseDto> GetHousing(MyRealtyInputDtord my_realty,int pageIndex)
        {
            // Same success and error handling as the filter methods, but this one POSTs a body.
            var result_dto = new SeondHandHouseDto();
            var client = WebApiHelper.Client;

            try
            {
                var Token = Settings.Token;
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
                WebApiHelper.AddJsonAccept(client);

                // The page index is appended to the query string, so pageIndex 2 yields
                // "{API_Url}/2hand/myAll?PageIndex=2", while the search criteria travel in the
                // body.
                string _Url_GET = string.Format("{0}/2hand/myAll?PageIndex=", WebApiHelper.API_Url) + pageIndex;
                // Newtonsoft serializes the whole input DTO, so every public property of my_realty
                // is sent as a filter field.
                var json_data = JsonConvert.SerializeObject(my_realty);
                HttpContent content = new StringContent(json_data, Encoding.UTF8, "application/json");
                HttpResponseMessage response = await client.PostAsync(_Url_GET, content);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var content_s = await response.Content.ReadAsStringAsync();
                    result_dto = Newtonsoft.Json.JsonConvert.DeserializeObject<SeondHandHouseDto>(content_s);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest
                      || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    result_dto.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    result_dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                // Reached when sending, reading or deserializing fails; result_dto still holds the
                // pre-created empty instance, so Items-style data from a partial response is never
                // returned.
                result_dto.Error = ex;
                result_dto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return result_dto;
        }
    }
}
