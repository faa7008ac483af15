/*
 * Loads the buy and rental filter options and pages of customer records from a web API. Each
 * method builds an empty result DTO, sends an authenticated request and maps the HTTP outcome onto
 * that DTO. All four methods use the shared WebApiHelper client and set its Bearer header from
 * Settings.Token just before the call, so the token used is whatever Settings holds at that
 * moment. Exceptions raised inside the request are caught and stored on the result rather than
 * thrown to the caller.
 */
using System;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using FenviVex.Helpers;
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using Newtonsoft.Json;

namespace FenviVex.Services.MyHouseAndCustomers
{
	public class MyCustomersService : IMyCustomersService
	{
		/// <summary>
		/// A computed property, so WebApiHelper.Api runs each time a URL is built.
		/// </summary>
		private static string Endpoint => WebApiHelper.Api("https://appapi.example/api");
		private const string InternalServerError = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
		private const string ServerConnectionFailure = "服务器连接失败，请稍后重试。";

		/// <summary>
		/// GETs customer/getMyBuyFilter. On 200 the pre-built DTO is replaced by the deserialized
		/// body. On 400 or 401 the raw body becomes ErrorMessage, and on 500 a fixed message is
		/// used. Any other status, such as 404, returns the empty DTO with no ErrorMessage set.
		/// </summary>
		public async Task<GetMyBuyFilterDto> GetPurchaseScreening()
		{
			var purchase_info = new GetMyBuyFilterDto();
			try
			{
				var client = WebApiHelper.Client;
				// DefaultRequestHeaders belongs to the shared client, so this header also applies
				// to every later request made through it.
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);
				WebApiHelper.AddJsonAccept(client);

				var url = string.Format("{0}/customer/getMyBuyFilter", Endpoint);
				var response = await client.GetAsync(url);
				if ((int)response.StatusCode == 200)
				{
					var responseContent = await response.Content.ReadAsStringAsync();
					var json = responseContent;
					// If the body is the JSON literal null, Newtonsoft returns null here, and the
					// method then returns null instead of a DTO.
					purchase_info = JsonConvert.DeserializeObject<GetMyBuyFilterDto>(json);

				}
				else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
				{
					purchase_info.ErrorMessage = await response.Content.ReadAsStringAsync();
				}
				else if ((int)response.StatusCode == 500)
				{
					purchase_info.ErrorMessage = InternalServerError;
				}
			}
			catch (Exception e)
			{
				// This catch covers network errors, timeouts and JSON parse errors alike, and all
				// of them get the connection-failure message.
				purchase_info.Error = e;
				purchase_info.ErrorMessage = ServerConnectionFailure;
			}
			return purchase_info;
		}
		/// <summary>
		/// 租房筛选条件
		/// </summary>
		public async Task<GetMyRentalFilterDto> GetRentalScreening()
		{
			// Same flow as GetPurchaseScreening, but against customer/getMyRentalFilter with the
			// rental DTO shape.
			var rental = new GetMyRentalFilterDto();
			try
			{
				var client = WebApiHelper.Client;
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);
				WebApiHelper.AddJsonAccept(client);

				var url = string.Format("{0}/customer/getMyRentalFilter", Endpoint);
				var response = await client.GetAsync(url);
				if ((int)response.StatusCode == 200)
				{
					var responseContent = await response.Content.ReadAsStringAsync();
					var json = responseContent;
					rental = JsonConvert.DeserializeObject<GetMyRentalFilterDto>(json);
				}
				else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
				{
					rental.ErrorMessage = await response.Content.ReadAsStringAsync();
				}
				else if ((int)response.StatusCode == 500)
				{
					rental.ErrorMessage = InternalServerError;
				}
			}
			catch (Exception e)
			{
				rental.Error = e;
				rental.ErrorMessage = ServerConnectionFailure;
			}
			return rental;
		}
		/// <summary>
		/// 获取我的客源
		/// </summary>
		/// <returns>服务器返回的数据</returns>
		public async Task<ClientSourceDto> GetCustomers(GetMyCustomerInputDto my_realty, int pageIndex)
		{
			var result_dto = new ClientSourceDto();
			try
			{
				var client = WebApiHelper.Client;
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);
				WebApiHelper.AddJsonAccept(client);
				// The page goes in the query string and the filters go in the JSON body. For
				// example, pageIndex 2 gives ".../customer/myAll?PageIndex=2". Under default
				// Newtonsoft settings, unset nullable filters are sent as explicit nulls.
				var url = string.Format("{0}/customer/myAll?PageIndex=", Endpoint) + pageIndex;
				var json = JsonConvert.SerializeObject(my_realty);

				var http_content = new System.Net.Http.StringContent(json, System.Text.Encoding.UTF8, "application/json");
				var response = await client.PostAsync(url, http_content);
				if ((int)response.StatusCode == 200)
				{
					var responseContent = await response.Content.ReadAsStringAsync();
					var jsoned = responseContent;
					result_dto = JsonConvert.DeserializeObject<ClientSourceDto>(jsoned);
				}
				else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
				{
					// For 400 or 401 the server's own text is passed through unchanged as the
					// user-facing message.
					result_dto.ErrorMessage = await response.Content.ReadAsStringAsync();
				}
				else if ((int)response.StatusCode == 500)
				{
					result_dto.ErrorMessage = InternalServerError;
				}
			}
			catch (Exception e)
			{
				result_dto.Error = e;
				result_dto.ErrorMessage = ServerConnectionFailure;
			}
			return result_dto;
		}
		/// <summary>
		/// 查找我的客源
		/// </summary>
		/// <returns>The my customers.</returns>
		/// <param name="my_realty">My realty.</param>
		/// <param name="pageIndex">Page index.</param>
		public async Task<ClientSourceDto> GetMyCustomers(GetSearchInputDto my_realty, int pageIndex)
		{
			var result_dto = new ClientSourceDto();
			try
			{
				var client = WebApiHelper.Client;
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);
				WebApiHelper.AddJsonAccept(client);
				// Same POST pattern as GetCustomers, but against customer/mySearch with the
				// smaller GetSearchInputDto. Both methods return ClientSourceDto, so callers can
				// read either result the same way.
				var url = string.Format("{0}/customer/mySearch?PageIndex=", Endpoint) + pageIndex;
				var json = JsonConvert.SerializeObject(my_realty);

				var http_content = new System.Net.Http.StringContent(json, System.Text.Encoding.UTF8, "application/json");
				var response = await client.PostAsync(url, http_content);
				if ((int)response.StatusCode == 200)
				{
					var responseContent = await response.Content.ReadAsStringAsync();
					var jsoned = responseContent;
					result_dto = JsonConvert.DeserializeObject<ClientSourceDto>(jsoned);
				}
				else if ((int)response.StatusCode == 400 || (int)response.StatusCode == 401)
				{
					result_dto.ErrorMessage = await response.Content.ReadAsStringAsync();
				}
				else if ((int)response.StatusCode == 500)
				{
					result_dto.ErrorMessage = InternalServerError;
				}
			}
			catch (Exception e)
			{
				result_dto.Error = e;
				result_dto.ErrorMessage = ServerConnectionFailure;
			}
			return result_dto;
		}
	}
}
