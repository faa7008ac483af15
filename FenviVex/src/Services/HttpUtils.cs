/*
 * Builds a query-string URL, sends it through WebApiHelper's shared client, and folds status,
 * error text and body into an output object instead of throwing. The GET call deserializes a 200
 * body into the caller's T. The POST call serializes T as a JSON body and returns the raw 200
 * text. In both, a non-200 status gets its Msg from AppEnum, and any exception becomes Code -1
 * with its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using FenviVex.Common;
using FenviVex.Helpers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FenviVex.Services
{
    /// <summary>
    /// http工具类
    /// </summary>
    public class HttpUtils
    {
        /// <summary>
        /// get方法
        /// </summary>
        /// <typeparam name="T">返回值类型</typeparam>
        /// <param name="method">方法名</param>
        /// <param name="dicParam">参数值</param>
        /// <returns>T</returns>
        public async Task<BaseOutput<T>> SendRequestGet<T>(string method, Dictionary<string, string> dicParam)
        {
            // Created before the try so the catch can fill and return the same object, so the
            // caller never sees an exception.
            var output = new BaseOutput<T>();
            try
            {
               
                var sbMethod = new StringBuilder();
                sbMethod.Append(WebApiHelper.Api("https://appapi.example/api")).Append(method);
                if (dicParam != null)
                {
                    sbMethod.Append("?");
                    foreach (var i in dicParam)
                    {
                        // Values are URL-encoded; keys are appended as given.
                        sbMethod.Append(i.Key).Append("=").Append(Uri.EscapeDataString(i.Value ?? string.Empty)).Append("&");
                    }
                }
                // Only the trailing '&' is dropped: {id:5, q:"a b"} gives "?id=5&q=a%20b", while
                // an empty dictionary leaves a bare '?' at the end.
                var url = sbMethod.ToString().TrimEnd('&');
                var result = await WebApiHelper.NewClient.GetAsync(url);
                // If no response object comes back, Code stays 0 with no Msg and no Result.
                if (result != null)
                {
                    output.Code = (int)result.StatusCode;
                    // Only exactly 200 counts as success, so other 2xx codes such as 204 go to the
                    // else branch and get a status description.
                    if (output.Code == 200)
                    {
                        var json = await result.Content.ReadAsStringAsync();
                        // An empty 200 body leaves Result at default(T), and a body that fails to
                        // deserialize throws and is reported as Code -1.
                        if (!string.IsNullOrEmpty(json))
                        {
                            output.Result = JsonConvert.DeserializeObject<T>(json);
                        }
                        
                    }
                    else
                    {
                        output.Msg = AppEnum.GetHttpStatusCode_Description(output.Code);
                    }
                }
            }
            catch (Exception ee)
            {
                // -1 marks a failure with no HTTP status, such as a transport, URL or JSON error.
                output.Code = -1;
                output.Msg = ee.Message;
                
            }
            return output;
        }
        /// <summary>
        /// post方法
        /// </summary>
        /// <typeparam name="T">传递的实体类</typeparam>
        /// <param name="method">方法名</param>
        /// <param name="t">实体类类型</param>
        /// <returns>BaseOutput</returns>
        public async Task<BaseOutput> SendRequestPost<T>(string method, Dictionary<string, string> dicParam,T t)
        {
            var output = new BaseOutput();
            try
            {
                var sbMethod = new StringBuilder();
                sbMethod.Append(WebApiHelper.Api("https://appapi.example/api")).Append(method);
                if (dicParam != null)
                {
                    sbMethod.Append("?");
                    foreach (var i in dicParam)
                    {
                        sbMethod.Append(i.Key).Append("=").Append(Uri.EscapeDataString(i.Value ?? string.Empty)).Append("&");
                    }
                }
                var url = sbMethod.ToString().TrimEnd('&');
                //json序列化
                var myContent = JsonConvert.SerializeObject(t);
                //指定字符编码格式以及内容格式
                var httpContent = new StringContent(myContent, Encoding.UTF8, "application/json");
                // The body is t serialized by Json.NET and sent as UTF-8 application/json, so a
                // null t goes out as the text null.
                var result = await WebApiHelper.NewClient.PostAsync(url, httpContent);
                if (result != null)
                {
                    output.Code = (int)result.StatusCode;
                    // The body is kept as raw text rather than parsed, so callers deserialize it
                    // themselves, and on any other code Json stays null.
                    if (output.Code == 200)
                      output.Json = await result.Content.ReadAsStringAsync();
                    else
                    {
                        output.Msg = AppEnum.GetHttpStatusCode_Description(output.Code);
                    }
                }
            }
            catch (Exception ee)
            {
                output.Code = -1;
                output.Msg = ee.Message;
            }
            return output; 
        }
    }
}
