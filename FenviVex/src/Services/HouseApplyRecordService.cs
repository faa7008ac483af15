/*
 * Sends a house status-change application to the server and fetches the list of such applications,
 * building each URL with WebApiHelper.Api and sending it through WebApiHelper.NewClient. Both
 * methods follow one pattern. A successful response body is deserialized into the output DTO. A
 * 401 clears the stored token and sign-in flag, unregisters push and logs out on the main thread.
 * Any exception returns the output with ErrorMsg set to whatever raw body had been read.
 */
using FenviVex.Helpers;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenviVex.Services
{
    public class HouseApplyRecordService : IHouseApplyRecordService
    {
        /// <summary>
        /// Serializes the request as UTF-8 JSON and POSTs it.
        /// </summary>
        public async Task<AddHouseApplyOutPutDto> PostHouseApply(AddMissionDto request)
        {
            var output = new AddHouseApplyOutPutDto();
            // Declared outside the try so the catch can report the raw body; it stays null if the
            // failure comes before the body is read.
            var result = (string)null;
            try
            {
                //地址   
                var url = string.Format("{0}/2hand/UpdateRealtyStatusApply", WebApiHelper.Api("https://appapi.realty.example/api"));
                var client = WebApiHelper.NewClient;
                var strBody = JsonConvert.SerializeObject(request);
                var contentCity = new StringContent(strBody, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, contentCity);
                // Only an exact 200 is parsed here, unlike GetRealtyStatusApplys, which accepts
                // any 2xx; a 201 or 204 falls through and returns the empty output created above.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result = await response.Content.ReadAsStringAsync();
                    output = JsonConvert.DeserializeObject<AddHouseApplyOutPutDto>(result);

                }
                else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // The expired session is cleared locally before push is unregistered and the
                    // app logs out.
                    Settings.Token = "";
                    Settings.IsSighIn = false;
                    // The resolved push service is checked for null before it is unregistered.
                    var _service = (IPushService)FreshMvvm.FreshIOC.Container.Resolve(typeof(IPushService));
                    if (_service != null)
                    {
                        _service.Unregister();
                    }
                    //回到主线程   
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ((App)App.Current).LogOut();

                    });
                }
            }
            catch (Exception)
            {
                // If deserialization throws, result holds the raw body and ErrorMsg carries it; a
                // failed request leaves ErrorMsg null.
                output.ErrorMsg = result;
                return output;
            }
            return output;
        }

        /// <summary>
        /// GETs the application list with no request body; any 2xx status is parsed.
        /// </summary>
        public async Task<OutPutDto> GetRealtyStatusApplys()
        {
            var output = new OutPutDto();
            var result = (string)null;
            try
            {
                //地址   
                var url = string.Format("{0}/2hand/GetRealtyStatusApplys", WebApiHelper.Api("https://appapi.realty.example/api"));
                var client = WebApiHelper.NewClient;
                var response = await client.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    result = await response.Content.ReadAsStringAsync();
                    output = JsonConvert.DeserializeObject<OutPutDto>(result);

                }
                else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    Settings.Token = "";
                    Settings.IsSighIn = false;
                    var _service = (IPushService)FreshMvvm.FreshIOC.Container.Resolve(typeof(IPushService));
                    if (_service != null)
                    {
                        _service.Unregister();
                    }
                    //回到主线程   
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ((App)App.Current).LogOut();

                    });
                }
            }
            catch (Exception)
            {
                // As in PostHouseApply, ErrorMsg is the raw body when parsing failed, otherwise
                // null.
                output.ErrorMsg = result;
                return output;
            }
            return output;
        }

    }
}
