using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using FenviVex.Helpers;
using FenviVex.Models;
using Newtonsoft.Json;

namespace FenviVex.Services
{
    public class MortgageServic: IMortgageServic
    {
        /// <summary>
        /// Loads mortgage parameters. A 500 reply or an exception (no connection, timeout,
        /// malformed JSON) sets ErrorMessage. Other non-200 statuses return an empty RootMortgage
        /// with no message, so callers must check its fields before use.
        /// </summary>
        public async Task<RootMortgage> GetMortgage(){
            RootMortgage root = new RootMortgage();
            string result = "";

            try
            {
                var client = WebApiHelper.NewClient;

                WebApiHelper.AddJsonAccept(client);

                // The path is a fixed literal appended to Constants.WebApi. A different parameter
                // set on the server needs this literal changed.
                var api = string.Format("{0}", Constants.WebApi) + "/mortgage/params_201709";

                var response = await client.GetAsync(api);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();
                    root = JsonConvert.DeserializeObject<RootMortgage>(result);
                    return root;
                }

                if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    root.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }

            }
            catch (Exception ex)
            {
                root.Error = ex;
                root.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return root;
        }
    }
}
