/*
 * Logs a user in by posting the account and password as JSON to the auth endpoint and turning the
 * reply into a UserDto. A 200 body is deserialized, a 400 or 401 body becomes ErrorMessage, a 500
 * gets a fixed message, and an exception stores the exception plus a connection-failure message.
 * Any other status returns an empty UserDto with no message.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using FenviVex.Helpers;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace FenviVex.Services
{
	public class LoginService:ILoginService
	{
		public async Task<UserDto> GetToken(string account, string password)
		{ 

			var userdto = new UserDto();
			string result = "";

			try
			{
				var api = string.Format("{0}/{1}", Constants.WebApi, "auth");
				var client = WebApiHelper.Client;

				WebApiHelper.AddJsonAccept(client);
			
				var acc = new Auth();
				acc.userId = account;
				acc.password = password;
			
				var json = JsonConvert.SerializeObject(acc);
				HttpContent httpContent = new StringContent(json, Encoding.UTF8, "application/json");
				var response = await client.PostAsync(api, httpContent);
				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					result = await response.Content.ReadAsStringAsync();
					userdto = JsonConvert.DeserializeObject<UserDto>(result);
					return userdto;
				}
				// The server's own reply text for a 400 or 401 is passed through unchanged, so
				// callers can show it.
				if (response.StatusCode == System.Net.HttpStatusCode.BadRequest||
					response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
				{
					userdto.ErrorMessage = await response.Content.ReadAsStringAsync();
					return userdto;
				}

				if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
				{
					userdto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
				}
			}
			catch (Exception ex)
			{
				userdto.Error = ex;
				userdto.ErrorMessage = "服务器连接失败，请稍后重试。";
			}

			return userdto;
		}
			

		/// <summary>
		/// Request body for the auth call; Json.NET writes these property names as they stand,
		/// giving the JSON keys userId and password.
		/// </summary>
		public class Auth
		{
			public string userId { get; set; }
			public string password { get; set; }
		}
	}
}
