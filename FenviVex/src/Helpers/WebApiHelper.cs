/*
 * Builds the server address and the shared HTTP clients used for API calls. Every address passes
 * through Api, so a non-empty Settings.ApiUrl replaces the built-in one. Client and NewClient each
 * create one HttpClient on first access and reuse it afterwards. NewClient also stamps the current
 * Settings.Token as a Bearer header on each access, so it needs to be read after login has stored
 * the token.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Plugin.Settings;
using System.Threading.Tasks;
using System.Net;
using Newtonsoft.Json;

namespace FenviVex.Helpers
{
  public  class WebApiHelper
    {

        static HttpClient _client;

        static HttpClient _newClient;

        static readonly object _acceptLock = new object();

        /// <summary>
        /// Adds the JSON Accept header to a shared client only once, so repeated calls don't grow it.
        /// </summary>
        public static void AddJsonAccept(HttpClient client)
        {
            var json = new MediaTypeWithQualityHeaderValue("application/json");
            // The lock makes the check and the add one step, so two callers can't both see the
            // header missing and add it twice; media type headers compare by value, so a fresh
            // instance matches an existing one.
            lock (_acceptLock)
            {
                if (!client.DefaultRequestHeaders.Accept.Contains(json))
                    client.DefaultRequestHeaders.Accept.Add(json);
            }
        }

        /// <summary>
        /// A private constructor, so the class is used only through its static members.
        /// </summary>
        private WebApiHelper()
        {

        }

        /// <summary>
        /// The server address a call site names, unless Settings.ApiUrl is set, which replaces it.
        /// </summary>
        public static string Api(string named) => string.IsNullOrEmpty(Settings.ApiUrl) ? named : Settings.ApiUrl;

        public static string BaseUrl => Api("https://appapi.example/api");

        public static string NewApiUrl => Api("https://appapi.example/api");

        public static string API_Url => Api("https://appapi.example/api");

        public static HttpClient Client
        { 
          get
            {
                if (_client == null)
                {
                    _client = new HttpClient();                   
                }
                return _client;
            }
        }

        public static HttpClient NewClient

        {

            get
            {
                if (_newClient == null)
                {
                    _newClient = new HttpClient()
                    {
                        BaseAddress = new Uri(Api("https://appapi.example/api")),
                    };

                    // On first creation, a HEAD request to the API address is sent and waited on
                    // synchronously; a non-success status throws from EnsureSuccessStatusCode.
                    _newClient.SendAsync(new HttpRequestMessage() { Method=HttpMethod.Head, RequestUri=new Uri (Api("https://appapi.example/api")) }).Result.EnsureSuccessStatusCode();
                }
                // Reassigned on every access, so a token stored by a later login takes effect
                // without recreating the client.
                _newClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.Token);
                if (!_newClient.DefaultRequestHeaders.Connection.Contains("keep-alive"))
                {
                    _newClient.DefaultRequestHeaders.Connection.Add("keep-alive");
                }
                return _newClient;
            }

        }
      





    }


    internal class LoggingHandler : DelegatingHandler
    {
        public LoggingHandler(HttpMessageHandler innerHandler)
            : base(innerHandler)
        {
        }

        /// <summary>
        /// Passes the request straight to the inner handler and returns its response unchanged.
        /// </summary>
        protected async override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
                                                               System.Threading.CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);
            return response;
        }
    }


}
