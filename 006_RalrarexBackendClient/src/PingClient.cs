/*
 * Decides whether the network is reachable. The main address is tried first, and only if it fails
 * are the fallback addresses tried in parallel, where the first success wins. An address counts as
 * reachable when an HTTP GET gets any response, after an optional DNS lookup that is limited by
 * the timeout in milliseconds. Failures are logged through the optional log action and become
 * false, not exceptions.
 */
using Ralrarex.Backend.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Ralrarex.Backend.Client
{
    public class PingClient : IPingClient
    {
        private readonly List<Uri> _fallbackUris;
        private readonly Action<string> _logAction;
        private readonly Func<Task<HttpClient>> _httpClientFactory;
        private readonly string _mainAddress;
        private readonly Uri _mainUri;

        /// <summary>
        /// With no factory and no fallback list, a single public website is the only fallback, and
        /// each Ping builds its own HttpClient.
        /// </summary>
        public PingClient(string mainAddress, Action<string> logAction = null) : this(null, mainAddress, new []{ "https://www.microsoft.com" }, logAction) { }

        public PingClient(Func<Task<HttpClient>> httpClientFactory, string mainAddress, Action<string> logAction = null) : this(httpClientFactory, mainAddress,  new[] { "https://www.microsoft.com" }, logAction) { }

        public PingClient(Func<Task<HttpClient>> httpClientFactory, string mainAddress, string[] fallbackAddresses, Action<string> logAction = null)
        {
            _httpClientFactory = httpClientFactory;
            _mainAddress = mainAddress;
            _logAction = logAction;
            // Parsing here makes a relative or malformed main address fail at construction, not
            // during Ping.
            _mainUri = new Uri(mainAddress);
            _fallbackUris = new List<Uri>();
            if (fallbackAddresses != null) { 
                _fallbackUris.AddRange(fallbackAddresses.Select(a => new Uri(a)));
            }
        }

        private bool IsLocalhost => _mainAddress.ToLower().Contains("localhost") || _mainAddress.Contains("127.0.0.1");

        public async Task<bool> Ping(int timeout = 0)
        {
            if (IsLocalhost) return true;

            // The using block disposes the client after the ping, including a client supplied by
            // the factory.
            using (var httpClient = await GetHttpClient())
            {
                if (await PingWebApi(_mainUri, timeout, httpClient).ConfigureAwait(false)) return true;

                return await PingParallel(_fallbackUris, timeout, httpClient).ConfigureAwait(false);
            }
        }

        private async Task<bool> PingParallel(IEnumerable<Uri> uris, int timeout, HttpClient httpClient)
        {
            if (uris == null) return false;

            var pingTasks = uris
                .Select(x => Task.Run(async () => await PingWebApi(x, timeout, httpClient).ConfigureAwait(false)))
                .ToList();

            // With fallbacks A and B, if A finishes with false it is removed and the loop waits on
            // B, while the first true returns at once; an empty list returns false.
            while (pingTasks.Any())
            {
                var finishedTask = await Task.WhenAny(pingTasks).ConfigureAwait(false);
                // Reading Result does not block here because the task has already completed, and
                // PingWebApi catches its own exceptions, so the task never faults.
                if(finishedTask.Result) return true;

                pingTasks.Remove(finishedTask);
            }

            return false;
        }

        private async Task<bool> PingWebApi(Uri uri, int timeout, HttpClient httpClient)
        {
            try
            {
                // A timeout of zero or less skips the DNS check, leaving only the HttpClient's own
                // timeout.
                if (timeout > 0 && !ResolveDns(uri, timeout)) return false;

                // The status code is ignored, and GetAsync throws only on transport failure, so
                // even a 500 response counts as reachable.
                await httpClient.GetAsync(uri).ConfigureAwait(false);
                return true;
            }
            catch (Exception e)
            {
                _logAction?.Invoke($"Failed to get uri {uri}: {e.Message} {e.InnerException?.Message}");
                return false;
            }
        }

        private bool ResolveDns(Uri uri, int timeoutInMs)
        {
            try
            {
                var ipHostEntryTask = Dns.GetHostEntryAsync(uri.Host);
                // The wait limits the lookup; for example, 2000 gives DNS two seconds, after which
                // the lookup is counted as failed.
                if (ipHostEntryTask.Wait(TimeSpan.FromMilliseconds(timeoutInMs)))
                {
                    // The host counts as resolved only if at least one address came back.
                    return ipHostEntryTask.Result?.AddressList?.FirstOrDefault() != null;
                }
                else
                {
                    _logAction?.Invoke($"Failed to resolve host {uri.Host} within {timeoutInMs} ms.");
                    return false;
                }
            }
            catch (Exception e)
            {
                _logAction?.Invoke($"Failed to resolve host {uri.Host}: {e.Message} {e.InnerException?.Message}");
                return false;
            }
        }

        private async Task<HttpClient> GetHttpClient()
        {
            // The default client gives up after 5 seconds per request.
            return _httpClientFactory == null
                ? new HttpClient {Timeout = TimeSpan.FromSeconds(5)}
                : await _httpClientFactory().ConfigureAwait(false)
                ;
        }
    }
}
