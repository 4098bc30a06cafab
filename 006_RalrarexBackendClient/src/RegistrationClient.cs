/*
 * Calls a backend HTTP API to look up an account, register a user and validate a registration.
 * Each public method first awaits the injected factory for an HttpClient. It then sends one
 * request under a fresh ten-second cancellation token and deserializes the body when the status is
 * a success. For any other status, the body text and the status code are raised as a
 * BackendException. Register and ValidateRegistration send JSON bodies and unwrap a Payload field,
 * while CheckAccount reads its AccountCheck directly.
 */
using Ralrarex.Backend.Contracts;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Backend.Client
{
    /// <summary>
    /// Example Usage Configurations:
    /// HttpClient BackendClient = new HttpClient { BaseAddress = new Uri("http://localhost:5004/") };
    /// </summary>
    public class RegistrationClient : IRegistrationClient, IAccountCheckClient
    {
        /// <summary>
        /// The factory is invoked anew for every request, so the caller decides whether clients are
        /// shared or created. This class never disposes the clients it receives.
        /// </summary>
        private readonly Func<Task<HttpClient>> _httpClientFactory;
        private readonly TimeSpan _defaultTimeout = TimeSpan.FromSeconds(10);

        public RegistrationClient(Func<Task<HttpClient>> httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        public async Task<AccountCheck> CheckAccount(string email)
        {
            var httpClient = await GetHttpClient().ConfigureAwait(false);

            // One token covers both the request and the read of a successful body, so together
            // they must finish within ten seconds or they are cancelled.
            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var accountCheckResponse = await httpClient.GetAsync("api/AccountCheck?mailAddress=" + Uri.EscapeDataString(email ?? string.Empty), tokenSource.Token).ConfigureAwait(false);

                if (accountCheckResponse.IsSuccessStatusCode)
                {
                    return await accountCheckResponse.Content.ReadAsAsync<AccountCheck>(tokenSource.Token).ConfigureAwait(false);
                }

                throw await GenerateExceptionFromNonSuccessStatusCode(accountCheckResponse);
            }
                
        }


        public async Task<RegistrationResult> Register(RegistrationDto registration)
        {
            var httpClient = await GetHttpClient().ConfigureAwait(false);
            // The body is serialized with Newtonsoft.Json as UTF-8 before the timeout token is
            // created, so serialization time does not count toward the ten seconds.
            var content = new StringContent(JsonConvert.SerializeObject(registration), Encoding.UTF8, "application/json");

            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response = await httpClient.PostAsync("api/Registration", content, tokenSource.Token).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    // Successful responses wrap the result in LorsavoMedia; only its Payload is
                    // returned to the caller.
                    var responsePayload = await response.Content.ReadAsAsync<LorsavoMedia<RegistrationResult>>(tokenSource.Token).ConfigureAwait(false);
                    return responsePayload.Payload;
                }

                throw await GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<bool> ValidateRegistration(ValidationDto validationDto)
        {
            var httpClient = await GetHttpClient().ConfigureAwait(false);
            var content = new StringContent(JsonConvert.SerializeObject(validationDto), Encoding.UTF8, "application/json");

            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response = await httpClient.PostAsync("api/Validation", content, tokenSource.Token).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    var responsePayload = await response.Content.ReadAsAsync<LorsavoMedia<bool>>(tokenSource.Token).ConfigureAwait(false);
                    return responsePayload.Payload;
                }

                throw await GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        /// <summary>
        /// Reads the error body as plain text and throws a BackendException carrying the status
        /// code and that text. The exception therefore propagates to the callers from inside this
        /// method.
        /// </summary>
        private async Task<Exception> GenerateExceptionFromNonSuccessStatusCode(HttpResponseMessage response)
        {
            var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            throw new BackendException(response.StatusCode, content);
        }

        private async Task<HttpClient> GetHttpClient()
        {
            return await _httpClientFactory().ConfigureAwait(false);
        }
    }
}
