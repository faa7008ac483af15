/*
 * Fetches paged news lists and single news items as JSON, using Newtonsoft for deserialization.
 * Both methods build a URL on WebApiHelper.Api and send a GET through WebApiHelper.NewClient. They
 * throw on a non-2xx status via EnsureSuccessStatusCode and catch every exception into Error and
 * ErrorMessage on the returned object, so callers never see a throw. The methods share no state.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using FenviVex.Helpers;
using FenviVex.Models;
using Newtonsoft.Json;

namespace FenviVex.Services
{
    public class NewsService: INewsService
    {
		/// <summary>
		/// category goes into the query without URL encoding. A non-2xx status throws before the
		/// body is read, so in that case ErrorMessage stays null and only Error describes the
		/// failure.
		/// </summary>
		public async Task<NewsDataOutput> GetNews(string category, int pageIndex)
		{
			NewsDataOutput newsData = new NewsDataOutput();
            // result stays null until the body is read, which is how ErrorMessage shows whether
            // the failure came before or after reading.
            string result = null;
                try
				{
					var url = string.Format("{0}/news?category={1}&pageIndex={2}",  WebApiHelper.Api("https://api.propertyapp.example/api"), category, pageIndex);
	                var httpClient = WebApiHelper.NewClient;

                    var response = await httpClient.GetAsync(url);

                    response.EnsureSuccessStatusCode();

                    if (response.IsSuccessStatusCode)
                    {
                        result = await response.Content.ReadAsStringAsync();
                        // If deserialization throws after reading, the catch puts the full body
                        // text in ErrorMessage. A body of JSON null makes newsData null with no
                        // exception.
                        newsData = JsonConvert.DeserializeObject<NewsDataOutput>(result);
                    }
			    }
			    catch (Exception ex)
			    {
                    newsData.Error = ex;
                    newsData.ErrorMessage = result;
			    }
			return newsData;
		}

        /// <summary>
        /// Copies the DTO fields into a NewsDetail. On failure the returned NewsDetail has its fields
        /// unset and carries the error.
        /// </summary>
        public async Task<NewsDetail> GetNewsDetail(int id)
        {
            NewsDetailDto detailDto = new NewsDetailDto();
            NewsDetail detail = new NewsDetail();
            string result = null;
            try
            {
                var url = string.Format("{0}/news/{1}", WebApiHelper.Api("https://api.propertyapp.example/api"), id);
                var httpClient = WebApiHelper.NewClient;

                var response = await httpClient.GetAsync(url);

                response.EnsureSuccessStatusCode();

                if (response.IsSuccessStatusCode)
                {
                    result = await response.Content.ReadAsStringAsync();
                    // If the body is JSON null, detailDto becomes null and the next line throws
                    // NullReferenceException. The catch then returns detail with Error set and
                    // ErrorMessage holding "null".
                    detailDto = JsonConvert.DeserializeObject<NewsDetailDto>(result);
                    detail.Body = detailDto.Body;
                    detail.ID = detailDto.ID;
                    detail.CategoryName = detailDto.categoryName;
                    detail.ImageUrl = detailDto.ImageUrl;
                    detail.ShareUrl = detailDto.ShareUrl;
                    detail.Title = detailDto.Title;
                    detail.PublishedTime = detailDto.PublishedTime;
                }
            }
            catch (Exception ex)
            {
                detail.Error = ex;
                // This is the raw body when it was read, otherwise null.
                detail.ErrorMessage = result;
            }
            return detail;
        }
	}
}
