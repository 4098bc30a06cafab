/*
 * Wraps a REST backend in typed async calls. Each public method gets an HttpClient from the
 * injected factory and sends a request under a cancellation token: 10 seconds by default, 30 for
 * ticket upload, none for inquiries. On success it reads the body, mostly a LorsavoMedia wrapper
 * whose Payload is returned. Non-success responses go through
 * GenerateExceptionFromNonSuccessStatusCode, which throws BackendException with the status code
 * and response text; the two catalog methods return null on 404 instead. Downloads follow the
 * wrapper link with a given Rel and are written under the temporary folder, after a check that the
 * resolved path stays inside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Backend.Contracts;
using Newtonsoft.Json;

namespace Ralrarex.Backend.Client
{
    /// <summary>
    /// One class implements all eight client interfaces, so they share the same client factory,
    /// temporary folder and error handling.
    /// </summary>
    public class BackendClient : ICatalogClient, IIoddClient, ITicketClient, IUpdateClient, IInquiryClient, IContentClient, IDeleteAccountClient, IExtensionClient
    {
        /// <summary>
        /// Invoked on every request through GetHttpClient; header changes such as x-ms-version and
        /// the cleared Authorization apply to whatever instance it returns.
        /// </summary>
        private readonly Func<Task<HttpClient>> _httpClientFactory;

        /// <summary>
        /// Target folder for downloaded files. DownloadFileToTemporaryFolder creates it when
        /// missing and falls back to the system temp path if that fails, while GetUpdateInfo writes
        /// into it as is.
        /// </summary>
        private readonly string _temporaryFolder;
        /// <summary>
        /// Timeout for most requests; CreateTicket uses 30 seconds and SendInquiry passes no token.
        /// </summary>
        private readonly TimeSpan _defaultTimeout = TimeSpan.FromSeconds(10);

        public BackendClient(Func<Task<HttpClient>> httpClientFactory, string temporaryFolder)
        {
            _httpClientFactory = httpClientFactory;
            _temporaryFolder = temporaryFolder;
        }

        /// <summary>
        /// Returns the latest catalog metadata, or null when the backend answers 404; any other
        /// failure throws BackendException.
        /// </summary>
        public async Task<CatalogInfo> GetLatestCatalogVersion()
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);
            using(var cancellationTokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                HttpResponseMessage resp = await client.GetAsync("api/Catalog", cancellationTokenSource.Token).ConfigureAwait(false);
                if (resp.IsSuccessStatusCode)
                {
                    // The payload arrives wrapped in LorsavoMedia; only Payload is returned and
                    // Links are ignored here.
                    var catalogInfo = await resp.Content.ReadAsAsync<LorsavoMedia<CatalogInfo>>(cancellationTokenSource.Token).ConfigureAwait(false);
                    return catalogInfo.Payload;
                }
                // Only the two catalog methods treat 404 as "no catalog" and return null rather
                // than throwing.
                if(resp.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(resp);
            }
        }

        /// <summary>
        /// Reads the catalog metadata, then downloads the link whose Rel is "download" as
        /// catalog_{Version}.zip; version 12, for example, gives catalog_12.zip. Returns null on
        /// 404 or when no such link exists.
        /// </summary>
        public async Task<FileInfo> DownloadLatestCatalog()
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);
            // The header goes into the client's default headers, so it is sent with this request
            // and every later one made through the same instance.
            client.DefaultRequestHeaders.Add("x-ms-version", "1.1");
            // The token bounds the metadata request and its body read; the file download in
            // DownloadFileToTemporaryFolder runs without it.
            using (var cancellationTokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                HttpResponseMessage resp = await client.GetAsync("api/Catalog", cancellationTokenSource.Token).ConfigureAwait(false);
                if (resp.IsSuccessStatusCode)
                {
                    LorsavoMedia<CatalogInfo> catalogInfo = await resp.Content.ReadAsAsync<LorsavoMedia<CatalogInfo>>(cancellationTokenSource.Token).ConfigureAwait(false);
                    return await DownloadFileToTemporaryFolder(catalogInfo.Links, $"catalog_{catalogInfo.Payload.Version}.zip", "download").ConfigureAwait(false);
                }
                if (resp.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(resp);
            }
        }

        public async Task<IEnumerable<ContentInfo>> GetContent(string id, string context)
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);
            using (var cancellationTokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var request = "api/Content?id=" + id + "&context=" + context;
                HttpResponseMessage resp = await client.GetAsync(request, cancellationTokenSource.Token).ConfigureAwait(false);
                if (resp.IsSuccessStatusCode)
                {
                    // This body is read as a bare list, not as a LorsavoMedia wrapper.
                    var contentInfo = await resp.Content.ReadAsAsync<IEnumerable<ContentInfo>>(cancellationTokenSource.Token).ConfigureAwait(false);
                    return contentInfo;
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(resp);
            }
        }
        
        /// <summary>
        /// Posts the inquiry as UTF-8 JSON and returns true on success; it never returns false,
        /// because failures throw BackendException.
        /// </summary>
        public async Task<bool> SendInquiry(InquiryContent mailContent)
        {
            var client = await GetHttpClient().ConfigureAwait(false);

            string json = JsonConvert.SerializeObject(mailContent);
            StringContent content = new StringContent(json, System.Text.Encoding.UTF8, "application/json" );

            // No cancellation token is passed here, so only the HttpClient's own timeout limits
            // this call.
            HttpResponseMessage response = await client.PostAsync("api/Inquiry", content).ConfigureAwait(false);
            {
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<InquiryContent> GetInquiryTemplate(string context)
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);
            using (var cancellationTokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                // A null context makes Uri.EscapeDataString throw ArgumentNullException before any
                // request is sent.
                HttpResponseMessage resp = await client.GetAsync("api/InquiryTemplate?Context=" + Uri.EscapeDataString(context), cancellationTokenSource.Token).ConfigureAwait(false);
                if (resp.IsSuccessStatusCode)
                {
                    var inquiryInfo = await resp.Content.ReadAsAsync<LorsavoMedia<InquiryContent>>(cancellationTokenSource.Token).ConfigureAwait(false);
                    return inquiryInfo.Payload;
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(resp);
            }
        }

        /// <summary>
        /// Looks up the sensor metadata, then downloads the "iodd" link under the file name
        /// supplied by the backend, and returns null if that link is missing. That name must pass
        /// the folder containment check before anything is written.
        /// </summary>
        public async Task<FileInfo> DownloadIodd(int vendorId, int deviceId)
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);
            var request = $"api/IoLinkSensor?VendorId={vendorId}&deviceId={deviceId}";
            using (var cancellationTokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                HttpResponseMessage resp = await client.GetAsync(request, cancellationTokenSource.Token).ConfigureAwait(false);
                if (resp.IsSuccessStatusCode)
                {
                    var ioddInfoLorsavoMedia = await resp.Content.ReadAsAsync<LorsavoMedia<IoLinkSensorInfo>>(cancellationTokenSource.Token).ConfigureAwait(false);
                    return await DownloadFileToTemporaryFolder(ioddInfoLorsavoMedia.Links, ioddInfoLorsavoMedia.Payload.FileName, "iodd").ConfigureAwait(false);
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(resp);
            }
        }

        /// <summary>
        /// Returns the search result Payload; the vendor and device ids are sent as plain integers.
        /// </summary>
        public async Task<IoddSearchResult> SearchIodds(int vendorId, int deviceId, string vendorName, string deviceName)
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);
            // Names are escaped; a null name becomes an empty value.
            var request = $"api/IoddSearch?VendorId={vendorId}&deviceId={deviceId}&vendorName={Uri.EscapeDataString(vendorName ?? string.Empty)}&deviceName={Uri.EscapeDataString(deviceName ?? string.Empty)}";
            using (var cancellationTokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                HttpResponseMessage resp = await client.GetAsync(request, cancellationTokenSource.Token).ConfigureAwait(false);
                if (resp.IsSuccessStatusCode)
                {
                    var ioddInfoLorsavoMedia = await resp.Content.ReadAsAsync<LorsavoMedia<IoddSearchResult>>(cancellationTokenSource.Token).ConfigureAwait(false);
                    return ioddInfoLorsavoMedia.Payload;
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(resp);
            }
        }

        public async Task<bool> GetIoddServiceAvailable()
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);
            var request = $"api/IoddSearch/state";
            using (var cancellationTokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                HttpResponseMessage resp = await client.GetAsync(request, cancellationTokenSource.Token).ConfigureAwait(false);
                if (resp.IsSuccessStatusCode)
                {
                    // The response body is a bare boolean, not wrapped in LorsavoMedia.
                    return await resp.Content.ReadAsAsync<bool>(cancellationTokenSource.Token);
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(resp);
            }
        }

        /// <summary>
        /// The reason is sent as its integer value, so an enum member with value 2 yields
        /// SearchReason=2. Returns the sensor info Payload and downloads nothing.
        /// </summary>
        public async Task<IoLinkSensorInfo> CheckForIoddUpdate(int vendorId, int deviceId, IoddSearchReason reason)
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);
            var request = $"api/IoLinkSensor?VendorId={vendorId}&DeviceId={deviceId}&SearchReason={(int)reason}";
            using (var cancellationTokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                HttpResponseMessage resp = await client.GetAsync(request, cancellationTokenSource.Token).ConfigureAwait(false);
                if (resp.IsSuccessStatusCode)
                {
                    var ioddInfoLorsavoMedia = await resp.Content.ReadAsAsync<LorsavoMedia<IoLinkSensorInfo>>(cancellationTokenSource.Token).ConfigureAwait(false);
                    return ioddInfoLorsavoMedia.Payload;
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(resp);
            }
        }

        public async Task<IEnumerable<ExtensionInfo>> GetExtensions()
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);
            var request = $"api/Extension";
            using (var cancellationTokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                HttpResponseMessage resp = await client.GetAsync(request, cancellationTokenSource.Token).ConfigureAwait(false);
                if (resp.IsSuccessStatusCode)
                {
                    var extensionLorsavoMedia = await resp.Content.ReadAsAsync<LorsavoMedia<IEnumerable<ExtensionInfo>>>(cancellationTokenSource.Token).ConfigureAwait(false);
                    return extensionLorsavoMedia.Payload;
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(resp);
            }
        }

        /// <summary>
        /// Uploads the file as a multipart form field named "file" carrying the file's own name,
        /// and returns the string Payload from the response.
        /// </summary>
        public async Task<string> CreateTicket(FileInfo ticketContent)
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);

            var formData = new MultipartFormDataContent();
            // The whole file is read into memory before the request is built.
            var fileContent = new ByteArrayContent(File.ReadAllBytes(ticketContent.FullName));
            fileContent.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data");
            formData.Add(fileContent, "file", ticketContent.Name);
            // Uploads get 30 seconds instead of the default 10.
            using (var cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(30)))
            {
                HttpResponseMessage response = await client.PostAsync("api/Feedback", formData, cancellationTokenSource.Token).ConfigureAwait(false);
                if (response.IsSuccessStatusCode)
                {
                    var body = await response.Content.ReadAsAsync<LorsavoMedia<string>>(cancellationTokenSource.Token).ConfigureAwait(false);
                    return body.Payload;
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        /// <summary>
        /// Fetches update_{variant}.txt, so variant "beta" requests api/Update/update_beta.txt, and
        /// saves its text to a new GUID-named .txt file in the temporary folder.
        /// </summary>
        public async Task<FileInfo> GetUpdateInfo(string variant)
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);
            var request = $"api/Update/update_" + variant + ".txt";
            using (var cancellationTokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                HttpResponseMessage resp = await client.GetAsync(request, cancellationTokenSource.Token).ConfigureAwait(false);
                if (resp.IsSuccessStatusCode)
                {
                    using (var stream = await resp.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    {
                        // The whole body is read as text and written back unchanged.
                        string tempRetrievedFileName = await new StreamReader(stream).ReadToEndAsync().ConfigureAwait(false);
                        // A fresh GUID name means repeated calls never overwrite an earlier file.
                        string tempFileName = Path.Combine(_temporaryFolder, $"{Guid.NewGuid()}.txt");
                        File.WriteAllText(tempFileName, tempRetrievedFileName);
                        return new FileInfo(tempFileName);
                    }
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(resp);
            }
        }

        /// <summary>
        /// Returns the backend's boolean Payload, so a success status can still yield false.
        /// </summary>
        public async Task<bool> DeleteAccount(string accountName)
        {
            HttpClient client = await GetHttpClient().ConfigureAwait(false);
            using (var cancellationTokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                // accountName is escaped, so a '+' or '&' in an e-mail address stays in the value.
                HttpResponseMessage resp = await client.GetAsync("api/DeleteAccount?accountName=" + Uri.EscapeDataString(accountName ?? string.Empty), cancellationTokenSource.Token).ConfigureAwait(false);
                if (resp.IsSuccessStatusCode)
                {
                    var responseLorsavoMedia = await resp.Content.ReadAsAsync<LorsavoMedia<bool>>(cancellationTokenSource.Token).ConfigureAwait(false);
                    return responseLorsavoMedia.Payload;
                }
                throw await GenerateExceptionFromNonSuccessStatusCode(resp);
            }
        }


        /// <summary>
        /// Returns null when no link has the requested Rel. Otherwise it resolves fileName under
        /// the temporary folder, replaces any existing file and streams the link's content into it.
        /// </summary>
        private async Task<FileInfo> DownloadFileToTemporaryFolder(List<Link> links, string fileName, string rel)
        {
            // The match is case-sensitive, and the first matching link wins.
            Link desiredLink = links.FirstOrDefault((l) => l.Rel == rel);
            if (desiredLink == null)
            {
                return null;
            }

            string link = desiredLink.Ref;
            DirectoryInfo directoryInfo = new DirectoryInfo(_temporaryFolder);
            if (!directoryInfo.Exists)
            {
                try
                {
                    directoryInfo.Create();
                }
                catch
                {
                    // Any failure to create the folder redirects the download to the system temp
                    // path.
                    directoryInfo = new DirectoryInfo(Path.GetTempPath());
                }
            }
            string basePath = directoryInfo.FullName;
            // The trailing separator keeps the prefix test exact; without it, base /tmp/a would
            // also accept /tmp/ab/x.zip.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string filePath = Path.GetFullPath(Path.Combine(basePath, fileName));
            // Rejects names that resolve outside the folder: under /tmp/a/, the name ../x.zip
            // becomes /tmp/x.zip, fails the prefix test and throws InvalidDataException.
            if (!filePath.StartsWith(basePath, StringComparison.Ordinal))
            {
                throw new InvalidDataException($"File name '{fileName}' does not resolve to a location inside the temporary folder.");
            }
            var fileInfo = new FileInfo(filePath);
            // FileMode.CreateNew below throws if the file exists, so an earlier copy is deleted
            // first.
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }
            HttpClient httpClient = await GetHttpClient().ConfigureAwait(false);
            // The default Authorization header is cleared so it is not sent to the link's URL, and
            // it is put back after the copy completes.
            AuthenticationHeaderValue temp = httpClient.DefaultRequestHeaders.Authorization;
            httpClient.DefaultRequestHeaders.Authorization = null;
            using (Stream zipFileStream = await httpClient.GetStreamAsync(link).ConfigureAwait(false))
            using (var outputFileStream = new FileStream(fileInfo.FullName, FileMode.CreateNew))
            {
                await zipFileStream.CopyToAsync(outputFileStream).ConfigureAwait(false);
            }
            httpClient.DefaultRequestHeaders.Authorization = temp;
            // Refresh updates the cached Exists and Length to match the file just written.
            fileInfo.Refresh();
            return fileInfo;
        }

        /// <summary>
        /// Declared to return an exception, but it throws BackendException itself after reading the
        /// body. The callers' throw await therefore surfaces that exception from the await,
        /// carrying the status code and the response text.
        /// </summary>
        private async Task<Exception> GenerateExceptionFromNonSuccessStatusCode(HttpResponseMessage response)
        {
            string message = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            throw new BackendException(response.StatusCode, message);
        }

        /// <summary>
        /// Each call invokes the factory anew.
        /// </summary>
        private async Task<HttpClient> GetHttpClient()
        {
            return await _httpClientFactory.Invoke().ConfigureAwait(false);
        }
    }
}
