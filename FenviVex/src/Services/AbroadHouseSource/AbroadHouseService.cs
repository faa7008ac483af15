/*
 * Fetches overseas property data from the app API with HTTP GET and turns the JSON bodies into
 * DTOs with Newtonsoft.Json. Each method builds its URL from WebApiHelper.Api plus an /overseas
 * path, sends it through WebApiHelper.NewClient, and catches every exception instead of throwing.
 * On failure the caller gets a default object, which for the detail and list calls may carry Error
 * and ErrorMessage. The methods keep no state between calls, so they can be called in any order.
 */
using FenviVex.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenviVex.Services.AbroadHouseSource
{
    public class AbroadHouseService : IAbroadHouseService
    {
        /// <summary>
        /// 获取境外热门楼盘
        /// </summary>
        /// <returns></returns>
        public async Task<List<ItemsItem>> GetAbroad_HotHouse()
        {
            // Starts as an empty list, so a failed request or any exception returns an empty list
            // rather than null.
            List<ItemsItem> rootAbroadHouse = new List<ItemsItem>();
            string result = "";
            try
            {
                string uri = string.Format("{0}/overseas/hot", WebApiHelper.Api("https://appapi.example/api"));
                var client = WebApiHelper.NewClient;
                HttpResponseMessage response = await client.GetAsync(uri);
                // Only status 200 is parsed here. Any other status, including other 2xx codes,
                // leaves the list empty.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();
                    rootAbroadHouse = JsonConvert.DeserializeObject<List<ItemsItem>>(result);
                }
            }
            catch (Exception)
            {
            }
            return rootAbroadHouse;
        }

        /// <summary>
        /// 境外楼盘详情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<Abroad_HouseDetailDto> GetAbroadHouseDetail(int id)
        {
            // A fresh DTO is kept if parsing fails, because the assignment below never happens, so
            // the catch can still attach the exception to it.
            Abroad_HouseDetailDto output = new Abroad_HouseDetailDto();
            string result = "";
            try
            {
                string uri = string.Format("{0}/overseas/{1}", WebApiHelper.Api("https://appapi.example/api"), id);
                var client = WebApiHelper.NewClient;
                HttpResponseMessage response = await client.GetAsync(uri);
                // A non-2xx status throws here, which routes it into the catch, so the status
                // check below only runs for successful responses.
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = await response.Content.ReadAsStringAsync();

                    output = JsonConvert.DeserializeObject<Abroad_HouseDetailDto>(result);
                }
            }
            catch (Exception ex)
            {
                // 自定义异常
                output.Error = ex;
                // Callers detect failure through Error and ErrorMessage, which stay unset on
                // success.
                output.ErrorMessage = ex.Message;
            }
            return output;
        }

        /// <summary>
        /// 获取境外楼盘频道列表
        /// </summary>
        /// <param name="pageIndex">当前页</param>
        /// <returns></returns>
        public async Task<RootAbroadHouse> GetAbroadHouseHouseList(int pageIndex)
        {
            RootAbroadHouse rootNewHouse = new RootAbroadHouse();
            string result = "";
            try
            {
                string uri = string.Format("{0}/overseas/all?pageIndex={1}", WebApiHelper.Api("https://appapi.example/api"), pageIndex);
                var client = WebApiHelper.NewClient;
                HttpResponseMessage response = await client.GetAsync(uri);
                // Status 200 is parsed, 500 gets a fixed message, and any other status returns the
                // empty object with no error set.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();
                    rootNewHouse = JsonConvert.DeserializeObject<RootAbroadHouse>(result);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    rootNewHouse.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                // 自定义异常
                rootNewHouse.Error = ex;
                // Here result holds the raw body if the read succeeded but the JSON did not parse,
                // for example an HTML page, or the empty string if the failure came earlier.
                rootNewHouse.ErrorMessage = result;
            }
            return rootNewHouse;
        }

        /// <summary>
        /// 搜索境外楼盘列表
        /// </summary>
        /// <param name="pageIndex">当前页</param>
        /// <param name="name">搜索关键字</param>
        /// <returns></returns>
        public async Task<RootAbroadHouse> GetSearchAboradHouseFunc(int pageIndex, string name)
        {
            RootAbroadHouse rootAbroadHouse = new RootAbroadHouse();
            var result = "";
            try
            {
                // For example, pageIndex 2 and name "x" produce
                // "{base}/overseas/search?name=x&pageIndex=2".
                string uri = string.Format("{0}/overseas/search?name={1}&pageIndex={2}", WebApiHelper.Api("https://appapi.example/api"), name, pageIndex);
                var client = WebApiHelper.NewClient;
                HttpResponseMessage response = await client.GetAsync(uri);
                // A non-2xx status throws here and ends up in the empty catch below.
                response.EnsureSuccessStatusCode();
                result = await response.Content.ReadAsStringAsync();
                rootAbroadHouse = JsonConvert.DeserializeObject<RootAbroadHouse>(result);
            }
            catch (Exception)
            {

            }
            // After any failure this is the empty RootAbroadHouse, with no Error or ErrorMessage,
            // so it looks the same as an empty search.
            return rootAbroadHouse;

        }
    }
}
