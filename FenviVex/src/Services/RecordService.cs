/*
 * Calls the follow-up endpoints for second-hand listings. Each method takes a client from
 * WebApiHelper.NewClient, adds a JSON Accept header, calls a path under the base from
 * WebApiHelper.Api, and deserializes the body with Json.NET. A 200 parses the body, and a 500 sets
 * a fixed message. Three methods also copy the server's body as error text on 400 or 401. GetRecrd
 * and GetRecrdLook catch exceptions into Error with a fixed connection message, while
 * GetPickerData and ReturnValue let them propagate.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using FenviVex.Helpers;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.PageModels.HouseSource;
using Newtonsoft.Json;

namespace FenviVex.Services
{
	public class RecordService : IRecordService
	{
		/// <summary>
		/// Any status other than 200, 400, 401 or 500 returns an empty ReturnResult with no message
		/// set.
		/// </summary>
		public async Task<ReturnResult> GetRecrd(int SourceID)
		{
			ReturnResult returnResult = new ReturnResult();
			List<Record> returnValue = new List<Record>();

			try
			{
				string returnRecord = "";
				var httpClient = WebApiHelper.NewClient;
				WebApiHelper.AddJsonAccept(httpClient);//ACCEPT HEADER
				var url = string.Format("{0}/2hand/followUp?SourceID= {1}", WebApiHelper.Api("https://api.propertyapp.example/api"), SourceID);

				var response = await httpClient.GetAsync(url);
				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					var content = await response.Content.ReadAsStringAsync();
					// On success the whole ReturnResult comes from the body, replacing the
					// instance created above.
					returnResult = JsonConvert.DeserializeObject<ReturnResult>(content);
				}
				else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
				{
					returnResult.ErrorMessage = await response.Content.ReadAsStringAsync();
				}
				else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
				{
					returnResult.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
				}
			}
			catch (Exception ex)
			{
				returnResult.Error = ex;
				returnResult.ErrorMessage = "服务器连接失败，请稍后重试。";
			}

			return returnResult;
		}

		/// <summary>
		/// Same status and exception handling as GetRecrd, against the encounter endpoint.
		/// </summary>
		public async Task<ReturnResult> GetRecrdLook(int RealtyID)
		{
			ReturnResult returnResult = new ReturnResult();
			List<RecordLook> returnValue = new List<RecordLook>();
			BaseDto baseReturnDto = new BaseDto();
			try
			{
				string returnRecord = "";
				var httpClient = WebApiHelper.NewClient;
				WebApiHelper.AddJsonAccept(httpClient);//ACCEPT HEADER
				// RealtyID is concatenated into the format string before formatting. For example,
				// id 42 gives the pattern "{0}/2hand/encounter?RealtyID=42", and only {0} is then
				// replaced with the base.
				var url = string.Format("{0}/2hand/encounter?RealtyID=" + RealtyID, WebApiHelper.Api("https://api.propertyapp.example/api"));

				var response = await httpClient.GetAsync(url);
				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					var content = await response.Content.ReadAsStringAsync();
					returnResult = JsonConvert.DeserializeObject<ReturnResult>(content);
				}
				else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
				{
					returnResult.ErrorMessage = await response.Content.ReadAsStringAsync();
				}
				else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
				{
					returnResult.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
				}
			}
			catch (Exception ex)
			{
				returnResult.Error = ex;
				returnResult.ErrorMessage = "服务器连接失败，请稍后重试。";
			}

			return returnResult;
		}

		/// <summary>
		/// Handles only 200 and 500. Other statuses return an empty PickerData with no message, and
		/// exceptions reach the caller.
		/// </summary>
		public async Task<PickerData> GetPickerData()
		{
			PickerData record = new PickerData();
			string returnData = "";
			var httpClient = WebApiHelper.NewClient;
			WebApiHelper.AddJsonAccept(httpClient);//ACCEPT HEADER
			var url = string.Format("{0}/2hand/followUpDisct", WebApiHelper.Api("https://api.propertyapp.example/api"));

			var response = await httpClient.GetAsync(url);
			if (response.StatusCode == System.Net.HttpStatusCode.OK)
			{
				var content = await response.Content.ReadAsStringAsync();
				record = JsonConvert.DeserializeObject<PickerData>(content);
			}
			else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
			{
				record.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
			}

			return record;
		}

		/// <summary>
		/// Posts the follow-up as JSON. Errors are written to errorMsg rather than ErrorMessage,
		/// and network or serialization exceptions propagate to the caller.
		/// </summary>
		public async Task<SetFollowUp> ReturnValue(UpdateFollowUp update)
		{
			SetFollowUp follow_up = new SetFollowUp();
			var httpClient = WebApiHelper.NewClient;
			WebApiHelper.AddJsonAccept(httpClient);//ACCEPT HEADER
			var url = string.Format("{0}/2hand/AddRealtyFollowUp", WebApiHelper.Api("https://api.propertyapp.example/api"));
			string postData = JsonConvert.SerializeObject(update);
			var content = new StringContent(postData, Encoding.UTF8, "application/json");
			var response = await httpClient.PostAsync(url, content);
			if (response.StatusCode == System.Net.HttpStatusCode.OK)
			{
				var result = await response.Content.ReadAsStringAsync();
				follow_up = JsonConvert.DeserializeObject<SetFollowUp>(result);
			}
			else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
			{
				follow_up.errorMsg = await response.Content.ReadAsStringAsync();
			}
			else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
			{
				follow_up.errorMsg = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
			}
			return follow_up;
		}
	}
}
