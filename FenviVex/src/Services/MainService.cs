/*
 * Fetches home-screen banners, the ad for a given position and the count of new messages from the
 * web API. Each method builds its request with WebApiHelper.NewClient and returns an object
 * instead of throwing. Banner and ad failures reach callers through ErrorMessage and Error fields,
 * while the message-count call treats a 401 as an expired session and signs the user out.
 */
using FenviVex.Helpers;
using FenviVex.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using FenviVex.Models;
using FenviVex.PageModels;
using Xamarin.Forms;
using FreshMvvm;

namespace FenviVex.Services
{
    public class MainService : IMainService
    {
        #region 广告

        public async Task<BanneOutputDto> GetBanner()
        {
            var output = new BanneOutputDto();
            string result = null;

            try
            {
                var api = string.Format("{0}/{1}", Constants.WebApi, "banners");

                var client = WebApiHelper.NewClient;

                var response = await client.GetAsync(api);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();
                    output = JsonConvert.DeserializeObject<BanneOutputDto>(result);
                }

                // A non-200 status other than 500 leaves output as the empty BanneOutputDto with
                // no message.
                if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                output.Error = ex;
                // On an exception, ErrorMessage gets the raw reply text if it was read before the
                // failure (for example when the JSON cannot be parsed); otherwise it stays null.
                output.ErrorMessage = result;
            }

            return output;
        }

        public async Task<AdUnit> GetAd(string position)
        {
            var output = new AdUnitDto();
            var AdList = new AdUnit();
            string result = "";

            try
            {
                var api = string.Format("{0}/{1}/{2}", Constants.WebApi, "ad", position);

                var client = WebApiHelper.NewClient;

                var response = await client.GetAsync(api);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();
                    // An empty body or the literal JSON null means no ad is set for this position;
                    // AdList is then returned with all fields unset.
                    if (result != null && result != "null" && !string.IsNullOrEmpty(result))
                    {
                        // Fields are copied from the DTO into a new AdUnit, so callers only ever
                        // receive AdUnit, never AdUnitDto.
                        output = JsonConvert.DeserializeObject<AdUnitDto>(result);
                        AdList.ExternalUrl = output.ExternalUrl;
                        AdList.ImageUrl = output.ImageUrl;
                        AdList.InternalUrl = output.InternalUrl;
                        AdList.Id = output.Id;
                    }
                }

                if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    AdList.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception)
            {
            }

            // Exceptions are swallowed, so a network failure and a position with no ad both give
            // an AdUnit without ErrorMessage.
            return AdList;
        }
        #endregion


		/// <summary>
		/// 获取消息中新消息的数量
		/// </summary>
		public async Task<MessageNumber> GetNewMwssageNumber()
		{
			var output = new MessageNumberDto();
			var response_parm = new MessageNumber();
			string result = "";
			try
			{
				var api = string.Format("{0}/{1}", Constants.WebApi, "user/message");

				var client = WebApiHelper.NewClient;

				var response = await client.GetAsync(api);
				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					response.EnsureSuccessStatusCode();
					result = await response.Content.ReadAsStringAsync();
					output = JsonConvert.DeserializeObject<MessageNumberDto>(result);
					response_parm.NumberOfNewMessages = output.NumberOfNewMessages;
				}
				else if(response.StatusCode== System.Net.HttpStatusCode.Unauthorized)
				{
					// A 401 means the stored token is no longer accepted: the token and sign-in
					// flag are cleared first, then push notifications are unregistered, then
					// logout runs on the main thread because it changes the UI.
					Settings.Token = "";
					Settings.IsSighIn = false;
					// Resolved from the FreshMvvm container at call time; the null check lets
					// logout still run when no push service is available.
					var pushService = (IPushService)FreshMvvm.FreshIOC.Container.Resolve(typeof(IPushService));
					if (pushService != null)
					{
						pushService.Unregister();
					}
					Device.BeginInvokeOnMainThread(() =>
					{
						((App)Application.Current).LogOut();
					});
				}
			}
			catch (Exception ex)
			{
			}
			// Any other status or an exception returns a MessageNumber with the default count,
			// which callers cannot tell apart from zero new messages.
			return response_parm;
		}
    }
}
