/*
 * Wraps the account-settings calls to the web API: changing the password or phone number, sending
 * SMS codes, resetting a forgotten password and checking the old password. Each method gets a
 * client from WebApiHelper, sends a form-encoded POST or a query-string GET to a path under
 * NewApiUrl, and maps the reply onto its own result object instead of letting exceptions escape.
 * The mapping is the same in every method: 200 marks success, 400 and 401 copy the response body
 * into ErrorMessage, 500 sets a fixed server-error text, and a caught exception goes into Error
 * with a fixed connection-failure text. The class holds no fields, so its methods share no state
 * of their own.
 */
using FenviVex.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenviVex.Services
{
    public class SettingServic: ISettingServic
    {

        /// <summary>
        /// 编辑修改密码
        /// </summary>
        /// <param name="oldPassword">原始密码</param>
        /// <param name="newPassword">修改密码</param>
        public async Task<PasswordState> SaveEditPassword( string oldPassword,string newPassword)
        {
            // The result starts as failed, so any path that does not reach the 200 branch reports
            // failure.
            var dto = new PasswordState();
            dto.editpassword = false;
            try
            {
                HttpClient client = WebApiHelper.NewClient;
                WebApiHelper.AddJsonAccept(client);
                var uri = WebApiHelper.NewApiUrl + "/user/password";

                // Both passwords travel as application/x-www-form-urlencoded fields rather than a
                // JSON body, keyed oldPassword and newPassword.
                HttpResponseMessage response = await client.PostAsync(uri, new FormUrlEncodedContent(new Dictionary<string, string> { ["oldPassword"] = oldPassword, ["newPassword"] = newPassword }));
                // Statuses other than 200, 400, 401 and 500 (for example 403 or 404) match no
                // branch, leaving editpassword false and ErrorMessage unset, so the caller sees a
                // failure with no text.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    response.EnsureSuccessStatusCode();
                    // The branch is only entered on 200, which lies in the 2xx range, so this
                    // assigns true.
                    dto.editpassword = response.IsSuccessStatusCode;
                  
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // The raw body text is used as the message without JSON parsing, so whatever
                    // the server writes for a 400 or 401 reaches the caller verbatim.
                    var errorMessage = await response.Content.ReadAsStringAsync();
                    dto.ErrorMessage = errorMessage;
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                // Catches any exception raised inside the try, including transport failures,
                // timeouts and errors while reading the body; the exception is kept for diagnosis
                // while the user gets a fixed text.
                dto.Error = ex;
                dto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return dto;
        }

        /// <summary>
        /// 编辑修改手机号
        /// </summary>
        /// <param name="phone">手机号</param>
        /// <param name="Code">验证码</param>
        /// <param name="old_password">旧密码</param>
        public async Task<PhoneState> SaveEditPhone(string phone, string Code,string  old_password)
        {
            // Starts as failed for the same reason as in SaveEditPassword; only a 200 reply flips
            // it.
            var dto = new PhoneState();
            dto.editphone = false;
            try
            {
                HttpClient client = WebApiHelper.NewClient;
                WebApiHelper.AddJsonAccept(client);
                var uri = WebApiHelper.NewApiUrl + "/user/phone_20171019";

                // The Code argument is sent under the key smsCode, and the old password goes along
                // with the new phone number in the same form.
                HttpResponseMessage response = await client.PostAsync(uri, new FormUrlEncodedContent(new Dictionary<string, string> { ["phone"] = phone, ["smsCode"] = Code, ["oldPassword"] = old_password }));
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    response.EnsureSuccessStatusCode();
                    // Sets true directly; this matches SaveEditPassword's result because the
                    // branch only runs on 200.
                    dto.editphone = true;

                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    var errorMessage = await response.Content.ReadAsStringAsync();
                    dto.ErrorMessage = errorMessage;
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                dto.Error = ex;
                dto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return dto;
        }

        /// <summary>
        /// 全民经济人端 - 修改手机号新手机验证
        /// </summary>
        /// <param name="phone">手机号</param>
        /// <returns></returns>
        public async Task<VerifyPhone> NewVerifyPhone(string phone)
        {
            // Unlike the other result objects, IsSuccess is not set here, so it keeps whatever
            // value VerifyPhone gives it when constructed.
            var dto = new VerifyPhone();
                try
                {
                    HttpClient client = WebApiHelper.NewClient;
                    WebApiHelper.AddJsonAccept(client);
                    // The phone number is appended to the query string as sendPhone; concatenating
                    // a null phone yields an empty value, so the request is still sent.
                    var uri = WebApiHelper.NewApiUrl+ "/user/SendphoneCode?sendPhone=" + phone ?? "";

                    HttpResponseMessage response = await client.GetAsync(uri);
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        // The whole body of a 200 reply is stored as VerifyCode without parsing,
                        // so the caller receives exactly the text the server returned.
                        dto.VerifyCode = await response.Content.ReadAsStringAsync();
                        dto.IsSuccess = response.IsSuccessStatusCode;
                    }
                    else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        var errorMessage = await response.Content.ReadAsStringAsync();
                        dto.ErrorMessage = errorMessage;
                    }
                    else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                    {
                        dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                    }

                }
                catch (Exception ex)
                {
                    dto.Error = ex;
                    dto.ErrorMessage = "服务器连接失败，请稍后重试。";
                }
                return dto;
        }

        /// <summary>
        /// 全民经济人端 - 短信发送大厦端
        /// </summary>
        /// <param name="phone">手机号</param>
        /// <returns></returns>
        public async Task<VerifyPhone> PhoneSms(string phone)
        {
            // Sends an SMS through a different endpoint from NewVerifyPhone but returns the same
            // VerifyPhone shape, with identical status handling.
            var dto = new VerifyPhone();
            try
            {
                HttpClient client = WebApiHelper.NewClient;
                WebApiHelper.AddJsonAccept(client);
                // The number is passed under the query key mobile; a null phone gives an empty
                // value, as in NewVerifyPhone.
                var uri = WebApiHelper.NewApiUrl + "/sms?mobile=" + phone ?? "";
                // Writes the request URI and the response's string form (status line and headers)
                // to the console, before and after the call.
                Console.WriteLine(uri);
                 HttpResponseMessage response = await client.GetAsync(uri);
                Console.WriteLine(response);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    dto.VerifyCode = await response.Content.ReadAsStringAsync();
                    dto.IsSuccess = response.IsSuccessStatusCode;
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    var errorMessage = await response.Content.ReadAsStringAsync();
                    dto.ErrorMessage = errorMessage;
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }

            }
            catch (Exception ex)
            {
                dto.Error = ex;
                dto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return dto;
        }


        /// <summary>
        /// 忘记密码 （全民经济人 、大坊端）
        /// </summary>
        /// <param name="phone">手机号</param>
        /// <param name="code">验证码</param>
        /// <param name="newPassword">新密码</param>
        /// <returns></returns>
        public async Task<ResetPwd> ForgetPwd(string phone, string code, string newPassword)
        {
           
            // The local str is never read in this method.
            var reset = new ResetPwd();
            string str = "";
            try
            {
                HttpClient client = WebApiHelper.NewClient;
                WebApiHelper.AddJsonAccept(client);
                var uri = WebApiHelper.NewApiUrl + "/resetpwd";
                // The reset form uses mobile for the number and smsCode for the code, so the
                // server checks the code and sets newPassword in a single request.
                HttpResponseMessage response = await client.PostAsync(uri, new FormUrlEncodedContent(new Dictionary<string, string> { ["mobile"] = phone, ["smsCode"] = code, ["newPassword"] = newPassword }));
                Console.WriteLine(response);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // On success the body is not read; only the status decides the outcome.
                    reset.IsSuccess = response.IsSuccessStatusCode;
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                     var errorMessage = await response.Content.ReadAsStringAsync();
                    reset.ErrorMessage = errorMessage;
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    reset.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }

            }
            catch (Exception ex)
            {
                reset.Error = ex;
                reset.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return reset;
        }
        /// <summary>
        /// 编辑修改密码 - 旧密码验证
        /// </summary>
        /// <param name="password">旧密码</param>
        /// <returns></returns>
        public async Task<OldPassWordVerify> PassWordVerify(string password)
        {
            // Starts unverified so that any non-200 outcome, including an exception, reports the
            // old password as not confirmed.
            var pass_word = new OldPassWordVerify();
            pass_word.isVerify = false;
            try
            {
                HttpClient client = WebApiHelper.NewClient;
                WebApiHelper.AddJsonAccept(client);
                var uri = WebApiHelper.NewApiUrl + "/user/verifyOldPassword";

                // Only the old password is sent; a 200 reply is taken as the server accepting it,
                // and no token or body value is kept from it.
                HttpResponseMessage response = await client.PostAsync(uri, new FormUrlEncodedContent(new Dictionary<string, string> { ["oldPassword"] = password }));
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    response.EnsureSuccessStatusCode();
                    // The body read just above is discarded, so verification rests on the status
                    // code alone.
                    pass_word.isVerify = true;

                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    var errorMessage = await response.Content.ReadAsStringAsync();
                    pass_word.ErrorMessage = errorMessage;
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    pass_word.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                pass_word.Error = ex;
                pass_word.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return pass_word;
        }
    }
}
