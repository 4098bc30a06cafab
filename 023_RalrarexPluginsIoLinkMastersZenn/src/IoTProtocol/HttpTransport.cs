/*
 * Sends each request string as a JSON POST to the root URL of the master and hands the raw body
 * back synchronously. One HttpClient with a five-second timeout is reused for every call and
 * released by Dispose.
 */
using System;
using System.Net.Http;
using System.Text;
using Nito.AsyncEx;
using Ralrarex.Common.Logging;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class HttpTransport : IIoTTransport, IDisposable
    {
        private const int TimeoutSec = 5;
        private readonly HttpClient _httpClient;
        private readonly Uri _uri;
        private static readonly ILogger Logger = Logger<HttpTransport>.Create();

        public HttpTransport(string ip, int port = 80)
        {
            _httpClient = new HttpClient();
            _httpClient.Timeout = TimeSpan.FromSeconds(TimeoutSec);
            _uri = new UriBuilder($"http://{ip}:{port}/").Uri;
        }

        public void Dispose()
        {
            _httpClient?.Dispose();
        }

        /// <summary>
        /// AsyncContext.Run blocks the caller until the async POST and body read finish. The body
        /// is returned whatever the HTTP status, because PostAsync only throws on transport failure
        /// or timeout. Those exceptions are logged with the request text and rethrown unchanged.
        /// </summary>
        public string ExecuteRequest(string requestString)
        {
            try { 
                return AsyncContext.Run(async () =>
                {
                    var response = await _httpClient.PostAsync(_uri, new StringContent(requestString, Encoding.UTF8, "application/json"));
                    return await response.Content.ReadAsStringAsync();
                });
            }
            catch (Exception ex) { 
                Logger.Error(ex, "ExecuteRequest:" + requestString);
                throw;
            }
        }
    }
}
