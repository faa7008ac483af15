/*
 * Wraps the remote API's new-home and report endpoints. Each method builds a URL from the base
 * returned by WebApiHelper.Api, sends a GET or a JSON POST through a client from
 * WebApiHelper.NewClient, and deserializes the body with Json.NET into a result model. The class
 * holds no fields, so calls share no state and can be made in any order. Failures come back in the
 * return value rather than as exceptions: most models get Error and ErrorMessage set, while other
 * methods return a default object, zero or null. AddMiniShop has no try block, so its exceptions
 * reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using FenviVex.Helpers;
using FenviVex.Models;
using FenviVex.Models.NewHouse;
using Newtonsoft.Json;

namespace FenviVex.Services
{
	public class NewHouseService : INewHouseService
	{
		/// <summary>
		/// Posts the filter as JSON with the page index in the query string. A 200 returns the
		/// deserialized page, and a 500 returns a fresh model carrying a fixed message. Any other
		/// status returns the empty model created below.
		/// </summary>
		public async Task<RootnewHouse> GetNewHouse(int pageIndex, Filter filter)
		{
			RootnewHouse rootNewHouse = new RootnewHouse();
			// Declared outside the try so the catch can copy a body that was already read but
			// failed to deserialize. If the request itself threw, it is still empty.
			var json = "";

			try
			{
				var url = string.Format("{0}/1hand/all?pageIndex={1}", WebApiHelper.Api("https://api.propertyapp.example/api"), pageIndex);
				string postData = JsonConvert.SerializeObject(filter);
				var content = new StringContent(postData, Encoding.UTF8, "application/json");
				var httpClient = WebApiHelper.NewClient;
				var response = await httpClient.PostAsync(url, content);
				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					json = await response.Content.ReadAsStringAsync();
					rootNewHouse = JsonConvert.DeserializeObject<RootnewHouse>(json);
					return rootNewHouse;
				}

				if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
				{
					rootNewHouse.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
					return rootNewHouse;
				}
			}
			catch (Exception ex)
			{
				rootNewHouse.Error = ex;
				// After a JSON parse failure this holds the raw response text, so the caller can
				// inspect the unparsable body.
				rootNewHouse.ErrorMessage = json;
				return rootNewHouse;
			}

			return rootNewHouse;
		}

		/// <summary>
		/// Returns the count reported by the notification endpoint for changes since date. An empty
		/// body, a non-200 status or any exception yields 0, including int.Parse failing on
		/// non-numeric text.
		/// </summary>
		public async Task<int> GetAddNewHouseCount(DateTime date)
		{
			int count = 0;
         var resultContent = "";
			try
			{
				// string.Format without a provider renders the DateTime in the current culture's
				// default date and time pattern.
				var url = string.Format("{0}/1hand/notification?lastCheckTime={1}", WebApiHelper.Api("https://api.propertyapp.example/api"), date);
				var httpClient = WebApiHelper.NewClient;
				var response = await httpClient.GetAsync(url);

				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					resultContent = await response.Content.ReadAsStringAsync();
					count = string.IsNullOrEmpty(resultContent) ? 0 : int.Parse(resultContent);
				}
			}
			catch (Exception)
			{
			}

			return count;
		}

		/// <summary>
		/// Returns the detail record for one id. It returns null when the status is not 2xx, the
		/// request fails or the body does not parse, so callers must check for null.
		/// </summary>
		public async Task<NewHouseDetailDto> GetNewHouseDetail(int id)
		{
			var resultContent = "";
			try
			{
				var url = string.Format("{0}/1hand/{1}", WebApiHelper.Api("https://api.propertyapp.example/api"), id);
				var httpClient = WebApiHelper.NewClient;

				var response = await httpClient.GetAsync(url);

				// Throws on any non-2xx status, and the catch below turns that into a null result.
				// The branch that follows is therefore reached only on success.
				response.EnsureSuccessStatusCode();

				if (response.IsSuccessStatusCode)
				{
					resultContent = await response.Content.ReadAsStringAsync();
					var result = JsonConvert.DeserializeObject<NewHouseDetailDto>(resultContent);
					return result;
				}
			}
			catch (Exception)
			{
			}
			return null;
			
		}

		/// <summary>
		/// Fetches one page of domestic report orders for a status value. A non-200 reply returns
		/// the empty model. On an exception, whatever body was read is stored in ErrorMessage.
		/// </summary>
		public async Task<RootHistory> GetReportHistory(int status, int pageIndex)
        {
			RootHistory rootHistory = new RootHistory();
			string json = "";
            try
            {
				var url = string.Format("{0}/1handorder/all?status={1}&pageIndex={2}", WebApiHelper.Api("https://api.propertyapp.example/api"), status, pageIndex);

				var httpClient = WebApiHelper.NewClient;

                var response = await httpClient.GetAsync(url);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
					json = await response.Content.ReadAsStringAsync();
					rootHistory = JsonConvert.DeserializeObject<RootHistory>(json);
               }
			}
            catch (System.Exception ex)
            {
				rootHistory.Error = ex;
				rootHistory.ErrorMessage = json;
			}
			return rootHistory;
		}

		/// <summary>
		/// Fetches the domestic order states list, using the same error handling as
		/// GetReportHistory: the empty model on non-200, and the raw body in ErrorMessage on an
		/// exception.
		/// </summary>
		public async Task<RootHistoryStatu> GetReportHistoryStatu()
		{
			RootHistoryStatu rootHistoryStatu = new RootHistoryStatu();
			string json = "";
			try
			{
				var url = string.Format("{0}/1handorder/states", WebApiHelper.Api("https://api.propertyapp.example/api"));

				var httpClient = WebApiHelper.NewClient;

				var response = await httpClient.GetAsync(url);

				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					json = await response.Content.ReadAsStringAsync();
					rootHistoryStatu = JsonConvert.DeserializeObject<RootHistoryStatu>(json);
				}
			}
			catch (System.Exception ex)
			{
				rootHistoryStatu.Error = ex;
				rootHistoryStatu.ErrorMessage = json;
			}
			return rootHistoryStatu;
		}

		/// <summary>
		/// Overseas counterpart of GetReportHistory, with the same query shape and error handling
		/// against the overseas order path.
		/// </summary>
		public async Task<RootHistory> GetAbroadReportHistory(int status, int pageIndex)
		{
			RootHistory rootHistory = new RootHistory();
			string json = "";
			try
			{
				var url = string.Format("{0}/overseasorder/all?status={1}&pageIndex={2}", WebApiHelper.Api("https://api.propertyapp.example/api"), status, pageIndex);

				var httpClient = WebApiHelper.NewClient;

				var response = await httpClient.GetAsync(url);

				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					json = await response.Content.ReadAsStringAsync();
					rootHistory = JsonConvert.DeserializeObject<RootHistory>(json);
				}
			}
			catch (System.Exception ex)
			{
				rootHistory.Error = ex;
				rootHistory.ErrorMessage = json;
			}
			return rootHistory;
		}

		/// <summary>
		/// Overseas counterpart of GetReportHistoryStatu.
		/// </summary>
		public async Task<RootHistoryStatu> GetAbroadReportHistoryStatu()
		{
			RootHistoryStatu rootHistoryStatu = new RootHistoryStatu();
			string json = "";
			try
			{
				var url = string.Format("{0}/overseasorder/states", WebApiHelper.Api("https://api.propertyapp.example/api"));

				var httpClient = WebApiHelper.NewClient;

				var response = await httpClient.GetAsync(url);

				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					json = await response.Content.ReadAsStringAsync();
					rootHistoryStatu = JsonConvert.DeserializeObject<RootHistoryStatu>(json);
				}
			}
			catch (System.Exception ex)
			{
				rootHistoryStatu.Error = ex;
				rootHistoryStatu.ErrorMessage = json;
			}
			return rootHistoryStatu;
		}

		/// <summary>
		/// Fetches the house filter options. Unlike the history methods, an exception sets a fixed
		/// connection-failure message rather than the raw body. A non-200 reply returns an empty
		/// HouseFilter with no error set.
		/// </summary>
		public async Task<HouseFilter> GetHouseFilter()
		{
			HouseFilter houseFIlter = new HouseFilter();

			var resultJson = "";

			try
			{
				var url = string.Format("{0}/1hand/filters", WebApiHelper.Api("https://api.propertyapp.example/api"));

				var httpClient = WebApiHelper.NewClient;

				var response = await httpClient.GetAsync(url);

				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					resultJson = await response.Content.ReadAsStringAsync();
					houseFIlter = JsonConvert.DeserializeObject<HouseFilter>(resultJson);
				}
			}
			catch (Exception ex)
			{
				houseFIlter.Error = ex;
				houseFIlter.ErrorMessage = "服务器连接失败，请稍后重试。";
			}


			return houseFIlter;
		}

		/// <summary>
		/// Submits a domestic report and maps the reply into ReportResult. 201 Created gives the
		/// new id with StatuCode 200. 400 gives StatuCode 400 with the server's body as
		/// ErrorMessage. 410 sets only StatuCode 410.
		/// </summary>
		public async Task<ReportResult> PostNewHouseReportMasgFunc(NewHouseReportModel postModel)
		{
			var url = string.Format("{0}/1handorder/new", WebApiHelper.Api("https://api.propertyapp.example/api"));
			var resultJson = "";
			// Any other status, or an exception, returns this object with its initial field
			// values. Callers therefore tell failure apart by StatuCode.
			ReportResult result = new ReportResult();
			try
			{
				var httpClient = WebApiHelper.NewClient;

				string postData = JsonConvert.SerializeObject(postModel);

				var content = new StringContent(postData, Encoding.UTF8, "application/json");
				var response = await httpClient.PostAsync(url, content);
				if (response.StatusCode == System.Net.HttpStatusCode.Created)
				{
					resultJson = await response.Content.ReadAsStringAsync();//返回的报备序列号
					// The body must be a bare integer: "1234" becomes ReportID 1234. Non-numeric
					// text throws here, before StatuCode is assigned, so the catch returns the
					// object with StatuCode still at its initial value.
					result.ReportID = int.Parse(resultJson);
					result.StatuCode = 200;
				}
				else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
				{
					result.StatuCode = 400;
					result.ErrorMessage = await response.Content.ReadAsStringAsync();
				}
				else if (response.StatusCode == System.Net.HttpStatusCode.Gone)
				{
					result.StatuCode = 410;
				}
			}
			catch (Exception e)
			{

			}

			return result;
		}



		/// <summary>
		/// Overseas counterpart of PostNewHouseReportMasgFunc, with the identical status mapping.
		/// </summary>
		public async Task<ReportResult> PostAbroadHouseReportMasgFunc(NewHouseReportModel postModel)
		{
			var url = string.Format("{0}/overseasorder/new", WebApiHelper.Api("https://api.propertyapp.example/api"));
			var resultJson = "";
			ReportResult result = new ReportResult();
			try
			{
				var httpClient = WebApiHelper.NewClient;

				string postData = JsonConvert.SerializeObject(postModel);

				var content = new StringContent(postData, Encoding.UTF8, "application/json");
				var response = await httpClient.PostAsync(url, content);
				if (response.StatusCode == System.Net.HttpStatusCode.Created)
				{
					resultJson = await response.Content.ReadAsStringAsync();//返回的报备序列号
					result.ReportID = int.Parse(resultJson);
					result.StatuCode = 200;
				}
				else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
				{
					result.StatuCode = 400;
					result.ErrorMessage = await response.Content.ReadAsStringAsync();
				}
				else if (response.StatusCode == System.Net.HttpStatusCode.Gone)
				{
					result.StatuCode = 410;
				}
			}
			catch (Exception e)
			{

			}

			return result;
		}

		/// <summary>
		/// As an explicit interface implementation, this is callable only through an
		/// INewHouseService reference. It returns the report detail for id, or an empty model when
		/// the status is not 2xx or anything throws.
		/// </summary>
		async Task<RootHistoryReportDetai> INewHouseService.GetHouseReportMsagFunc(int id)
		{
			RootHistoryReportDetai rootHistoryReportDetai = new RootHistoryReportDetai();
			string resultJson = "";

			try
			{
				string url = string.Format("{0}/1handorder/get?id={1}", WebApiHelper.Api("https://api.propertyapp.example/api"), id);
				var httpClient = WebApiHelper.NewClient;

				var response = await httpClient.GetAsync(url);

				response.EnsureSuccessStatusCode();

				if (response.IsSuccessStatusCode)
				{
					resultJson = await response.Content.ReadAsStringAsync();
					rootHistoryReportDetai = JsonConvert.DeserializeObject<RootHistoryReportDetai>(resultJson);
				}
			}
			catch (Exception e)
			{

			}
			return rootHistoryReportDetai;
		}


		/// <summary>
		/// Overseas counterpart of GetHouseReportMsagFunc, also reachable only through the
		/// interface.
		/// </summary>
		async Task<RootHistoryReportDetai> INewHouseService.GetAbroadHouseReportMsagFunc(int id)
        {
			RootHistoryReportDetai rootHistoryReportDetai = new RootHistoryReportDetai();
			string resultJson = "";

			try
			{
				string url = string.Format("{0}/overseasorder/get?id={1}", WebApiHelper.Api("https://api.propertyapp.example/api"), id);
				var httpClient = WebApiHelper.NewClient;

				var response = await httpClient.GetAsync(url);

				response.EnsureSuccessStatusCode();

				if (response.IsSuccessStatusCode)
				{
					resultJson = await response.Content.ReadAsStringAsync();
					rootHistoryReportDetai = JsonConvert.DeserializeObject<RootHistoryReportDetai>(resultJson);
				}
			}
			catch (Exception e)
			{

			}
			return rootHistoryReportDetai;
		}

		/// <summary>
		/// Searches new homes by name and property type for one page. Any 2xx is accepted here, not
		/// only 200. Other statuses throw at EnsureSuccessStatusCode, and the catch returns the
		/// empty model.
		/// </summary>
		public async Task<RootnewHouse> GetSearchNewHouseFunc(int pageIndex, string name, int property)
		{
			RootnewHouse rootNewHouse = new RootnewHouse();
			var resultContent = "";
			try
			{
				var url = string.Format("{0}/1hand/search?name={1}&pageIndex={2}&propertyType={3}", WebApiHelper.Api("https://api.propertyapp.example/api"), name, pageIndex, property);
				var httpClient = WebApiHelper.NewClient;

				var response = await httpClient.GetAsync(url);

				response.EnsureSuccessStatusCode();

				resultContent = await response.Content.ReadAsStringAsync();
				rootNewHouse = JsonConvert.DeserializeObject<RootnewHouse>(resultContent);

			}
			catch (Exception)
			{
			}

			return rootNewHouse;
		}

		/// <summary>
		/// Returns the hot-search list, or the empty list created here when the status is not 2xx
		/// or an exception occurs.
		/// </summary>
		public async Task<List<HotSearch>> GetHotSearch()
		{
			List<HotSearch> hotSearch=new List<HotSearch>();
			var resultContent= "";
           try
            {
                string url = string.Format("{0}/1hand/hot", WebApiHelper.Api("https://api.propertyapp.example/api"));
				var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);

				response.EnsureSuccessStatusCode();

				if (response.IsSuccessStatusCode)
                {
					resultContent = await response.Content.ReadAsStringAsync();
					hotSearch = JsonConvert.DeserializeObject<List<HotSearch>>(resultContent);
				}

            }
            catch (Exception)
			{
			}
			return hotSearch;
		}

        /// <summary>
        /// Searches overseas report orders with a free-text filter. A non-200 reply or an exception
        /// returns an empty RootHistory with no error recorded.
        /// </summary>
        public async Task<RootHistory> GetAbroadSearcHistoryReportFunc(int pageIndex, string filter)
		{
			RootHistory searResultM = new RootHistory();
			var resultContent = "";
			try
			{
				string url = string.Format("{0}/overseasorder/search?filter={1}&pageIndex={2}", WebApiHelper.Api("https://api.propertyapp.example/api"), filter, pageIndex);
				var httpClient = WebApiHelper.NewClient;

				var response = await httpClient.GetAsync(url);

				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					resultContent = await response.Content.ReadAsStringAsync();
					searResultM = JsonConvert.DeserializeObject<RootHistory>(resultContent);
				}

			}
			catch (Exception)
			{
			}

			return searResultM;
		}

		/// <summary>
		/// Domestic counterpart of GetAbroadSearcHistoryReportFunc, with the same status and error
		/// handling.
		/// </summary>
		public async Task<RootHistory> GetSearcHistoryReportFunc(int pageIndex, string filter)
		{
			RootHistory searResultM = new RootHistory();
			var resultContent = "";
			try
			{
				string url = string.Format("{0}/1handorder/search?filter={1}&pageIndex={2}", WebApiHelper.Api("https://api.propertyapp.example/api"), filter, pageIndex);
				var httpClient = WebApiHelper.NewClient;

				var response = await httpClient.GetAsync(url);

				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					resultContent = await response.Content.ReadAsStringAsync();
					searResultM = JsonConvert.DeserializeObject<RootHistory>(resultContent);
				}

			}
			catch (Exception)
			{
			}

			return searResultM;
		}

		/// <summary>
		/// Creates a mini-shop entry. On 200, isAdd becomes true and ReturnRecord holds the body.
		/// On 400 or 401, ErrorMessage holds the server's body, and on 500 it holds a fixed
		/// message. Other statuses leave isAdd false and ReturnRecord empty.
		/// </summary>
		public async Task<MiniShopAdd> AddMiniShop(MiniShopDataModel miniShopData)
		{
			MiniShopAdd mini_shop_data = new MiniShopAdd();
			mini_shop_data.ReturnRecord = "";
			mini_shop_data.isAdd = false;

			var httpClient = WebApiHelper.NewClient;
			WebApiHelper.AddJsonAccept(httpClient);//ACCEPT HEADER
			var url = string.Format("{0}/minishop/1hand/create", WebApiHelper.Api("https://api.propertyapp.example/api"));
			//创建POST请求的传输内容
			string postData = JsonConvert.SerializeObject(miniShopData);

			var content = new StringContent(postData, Encoding.UTF8, "application/json");
			var response = await httpClient.PostAsync(url, content);
			if (response.StatusCode == System.Net.HttpStatusCode.OK)
			{
				// Inside the 200 branch IsSuccessStatusCode is true, so this always sets isAdd to
				// true.
				mini_shop_data.isAdd = response.IsSuccessStatusCode;
				mini_shop_data.ReturnRecord = await response.Content.ReadAsStringAsync();
			}
			else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
			{
				mini_shop_data.ErrorMessage = await response.Content.ReadAsStringAsync();
			}
			else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
			{
				mini_shop_data.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
			}
			return mini_shop_data;
		}

        /// <summary>
        /// Posts the match criteria as JSON to the map-house endpoint. A non-200 reply or any
        /// exception returns an empty RootnewHouse.
        /// </summary>
        public async Task<RootnewHouse> MatchNewHouse(int pageIndex, Models.ClientSource.MatchNewHouse filter)
        {
            RootnewHouse output = new RootnewHouse();
			string json = "";
			string url = string.Format("{0}/1hand/mapHouse", WebApiHelper.Api("https://api.propertyapp.example/api"));
			try
			{
				var httpClient = WebApiHelper.NewClient;
                string postData = JsonConvert.SerializeObject(filter);
				var content = new StringContent(postData, Encoding.UTF8, "application/json");
				var response = await httpClient.PostAsync(url, content);
				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					json = await response.Content.ReadAsStringAsync();
                    output = JsonConvert.DeserializeObject<RootnewHouse>(json);
				}
			}
			catch(Exception ex)
			{ 
				
			}

            return output;
        }
    }
}
