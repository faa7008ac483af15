/*
 * Fetches three ranking lists from the web API and returns each one as a DTO that also carries any
 * failure. GetDeclaration, GetLook and GetStepDown differ only in their endpoint path and result
 * type. Each builds a GET request on the shared WebApiHelper.Client and attaches the Bearer token
 * from Settings.Token and a JSON Accept header to that one request. It then maps the status code
 * onto the DTO. All three result types have the same shape (rankInDays, topList, myRank) and
 * inherit ErrorMessage and Error from BaseDto, so callers check those fields instead of catching
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using FenviVex.Helpers;
using FenviVex.Models;
using Newtonsoft.Json;

namespace FenviVex.Services.DataRank
{
    public class DataRankService : IDataRankService
    {
        /// <summary>
        /// The headers go on the HttpRequestMessage rather than on the client's
        /// DefaultRequestHeaders, so this call leaves the shared client's default headers as they
        /// were.
        /// </summary>
        public async Task<Declaration> GetDeclaration()
        {

            // Created first so that every non-200 path still returns a non-null object to put
            // ErrorMessage on; on a 200 it is replaced entirely by the deserialized result.
            Declaration declaration = new Declaration();


            try
            {

                var httpClient = WebApiHelper.Client;


                var url = string.Format("{0}/rank/1hand", WebApiHelper.BaseUrl);

                var request = new HttpRequestMessage(HttpMethod.Get, url);
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var response = await httpClient.SendAsync(request);

                // Only 200, 400, 401 and 500 are handled. Any other status, for example 404 or
                // 503, returns the empty DTO with ErrorMessage left unset, so callers cannot tell
                // it apart from an empty success by ErrorMessage alone.
                if ((int)response.StatusCode == 200)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    declaration = JsonConvert.DeserializeObject<Declaration>(responseBody);
                   
                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    // For 400 and 401 the raw response text, not parsed JSON, becomes the message,
                    // whatever format the server used.
                    declaration.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    declaration.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                // The catch covers network failures and also a 200 body that Newtonsoft.Json
                // cannot parse, so both show the same connection-failure text; the exception
                // itself is kept in Error.
                declaration.Error = ex;
                declaration.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return declaration;

        }
        /// <summary>
        /// Same request and status mapping as GetDeclaration, against {BaseUrl}/health/encounter,
        /// returning a Look.
        /// </summary>
        public async Task<Look> GetLook()
        {

            Look look = new Look();


            try
            {

                var httpClient = WebApiHelper.Client;


                var url = string.Format("{0}/health/encounter", WebApiHelper.BaseUrl);

                var request = new HttpRequestMessage(HttpMethod.Get, url);
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var response = await httpClient.SendAsync(request);

                if ((int)response.StatusCode == 200)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    look = JsonConvert.DeserializeObject<Look>(responseBody);

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    look.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    look.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                look.Error = ex;
                look.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return look;

        }
        /// <summary>
        /// Same request and status mapping as GetDeclaration, against {BaseUrl}/rank/steps,
        /// returning a StepDown.
        /// </summary>
        public async Task<StepDown> GetStepDown()
        {

            StepDown step_down = new StepDown();


            try
            {

                var httpClient = WebApiHelper.Client;


                var url = string.Format("{0}/rank/steps", WebApiHelper.BaseUrl);

                var request = new HttpRequestMessage(HttpMethod.Get, url);
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var response = await httpClient.SendAsync(request);

                if ((int)response.StatusCode == 200)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    step_down = JsonConvert.DeserializeObject<StepDown>(responseBody);

                }
                else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
                {
                    step_down.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if ((int)response.StatusCode == 500)
                {
                    step_down.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                step_down.Error = ex;
                step_down.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return step_down;

        }
    }
    /// <summary>
    /// Look, Declaration and StepDown declare identical properties, all filled by Newtonsoft.Json
    /// from the response body; only the type name shows which endpoint produced them.
    /// </summary>
    public class Look : BaseDto
    {
        public int rankInDays { get; set; }
        public List<TopList> topList { get; set; }
        public MyRank myRank { get; set; }
    }

    public class Declaration : BaseDto
    {
        public int rankInDays { get; set; }
        public List<TopList> topList { get; set; }
        public MyRank myRank { get; set; }
    }
    public class StepDown : BaseDto
    {
        public int rankInDays { get; set; }
        public List<TopList> topList { get; set; }
        public MyRank myRank { get; set; }
    }
    /// <summary>
    /// One entry of topList; MyRank declares the same six fields but is held on its own as myRank
    /// rather than in the list.
    /// </summary>
    public class TopList
    {
        public int userId { get; set; }
        public string name { get; set; }
        public string shop { get; set; }
        public string avatarUrl { get; set; }
        public int rank { get; set; }
        public int data { get; set; }
    }
    public class MyRank
    {
        public int userId { get; set; }
        public string name { get; set; }
        public string shop { get; set; }
        public string avatarUrl { get; set; }
        public int rank { get; set; }
        public int data { get; set; }
    }

}//命名空间  DataRank
