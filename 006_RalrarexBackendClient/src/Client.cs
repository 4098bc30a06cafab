/*
 * Calls one backend over HTTPS for catalogs, IODD files, registration, feedback tickets, updates,
 * inquiries and content, all through a single HttpClient whose default headers are shared state.
 * The constructor fixes the metadata headers once. Most calls then run RefreshTokenAndAddToHeader,
 * which writes a bearer token into the shared Authorization header, and then build a URL from the
 * resolver's host. Each request runs under a cancellation timeout, and the JSON body is unwrapped,
 * usually from the Payload of a LorsavoMedia envelope. Other non-success responses go to
 * GenerateExceptionFromNonSuccessStatusCode, which throws a BackendException, and the two download
 * paths fetch a link found in the envelope and write it through DownloadFileToTemporaryFolder.
 */
using Ralrarex.Backend.Contracts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Backend.Client
{
    public class Client : ICatalogClient, IIoddClient, IRegistrationClient, ITicketClient, IUpdateClient, IInquiryClient, IContentClient, IAccountCheckClient
    {
        private readonly IBackendResolver _backendResolver;
        /// <summary>
        /// One instance serves every call on this Client, so a header set by one method stays on
        /// the requests of every later method.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly string _temporaryFolder;
        private readonly ITokenSource _tokenSource;
        /// <summary>
        /// Used as the cancellation timeout by most requests; CreateTicket uses 30 seconds instead,
        /// and SendInquiry passes no token at all.
        /// </summary>
        private readonly TimeSpan _defaultTimeout = TimeSpan.FromSeconds(10);

        public Client(IBackendResolver backendResolver, ITokenSource tokenSource, ClientMetadata clientMetadata, string temporaryFolder)
        {
            _backendResolver = backendResolver;
            _temporaryFolder = temporaryFolder;
            _tokenSource = tokenSource;
            _httpClient = new HttpClient();

            // These four values go out with every request this client sends, including the calls
            // that skip the token step.
            _httpClient.DefaultRequestHeaders.Add(Constants.AppVersionHeader, clientMetadata.ApplicationVersion);
            _httpClient.DefaultRequestHeaders.Add(Constants.AppVariantHeader, clientMetadata.ApplicationVariant);
            _httpClient.DefaultRequestHeaders.Add(Constants.ApplicationSecretHeader, clientMetadata.ApplicationSecret);
            _httpClient.DefaultRequestHeaders.Add(Constants.SystemIdHeader, clientMetadata.SystemId);

            // Building a ProductInfoHeaderValue throws a FormatException when the version is not a
            // valid token or the OS text is not a valid comment; the empty catch keeps
            // construction going, possibly with only the first user-agent entry added.
            try
            {
                _httpClient.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue("RALRAREX",
                    $"{clientMetadata.ApplicationVersion}"));
                _httpClient.DefaultRequestHeaders.UserAgent.Add(
                    new ProductInfoHeaderValue($"({RuntimeInformation.OSDescription})"));
            }
            catch
            {
            }
        }


        public async Task<CatalogInfo> GetLatestCatalogVersion()
        {
            // The token step runs before the timeout starts, so a slow token source does not use
            // up the 10 seconds.
            await RefreshTokenAndAddToHeader();

            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response =
                    await _httpClient.GetAsync("https://"+ _backendResolver.GetBackendUri() +"/api/Catalog", tokenSource.Token);
                if (response.IsSuccessStatusCode)
                {
                    var bm = await response.Content.ReadAsAsync<LorsavoMedia<CatalogInfo>>(tokenSource.Token);
                    return bm.Payload;
                }
                // A 404 means the backend has no catalog, and the caller gets null instead of a
                // BackendException.
                if (response.StatusCode == HttpStatusCode.NotFound)
                    return null;

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<FileInfo> DownloadLatestCatalog()
        {
            await RefreshTokenAndAddToHeader();

            // Removing before adding keeps exactly one x-ms-version value, and the header then
            // stays on the shared client for every later request of every method.
            _httpClient.DefaultRequestHeaders.Remove("x-ms-version");
            _httpClient.DefaultRequestHeaders.Add("x-ms-version", "1.1");

            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response =
                    await _httpClient.GetAsync("https://" + _backendResolver.GetBackendUri() + "/api/Catalog", tokenSource.Token);

                if (response.IsSuccessStatusCode)
                {
                    var bm = await response.Content.ReadAsAsync<LorsavoMedia<CatalogInfo>>(tokenSource.Token);
                    
                    // The name comes from the payload version, so version 42 gives catalog_42.zip.
                    var catalogFileName = $"catalog_{bm.Payload.Version}.zip";

                    // The zip bytes come from the link whose rel is "download", not from this
                    // response, and with no such link the method returns null; the 10-second token
                    // does not cover this second download.
                    var file = await DownloadFileToTemporaryFolder(bm.Links, catalogFileName, "download");

                    return file;
                }
                if (response.StatusCode == HttpStatusCode.NotFound)
                    return null;
                
                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<bool> SendInquiry(InquiryContent mailContent)
        {
            await RefreshTokenAndAddToHeader();

            // No cancellation token is passed here, so only the HttpClient's own timeout limits
            // this post.
            var stringContent = new StringContent(JsonConvert.SerializeObject(mailContent), Encoding.UTF8, "application/json");
            var response =
                await _httpClient.PostAsync("https://" + _backendResolver.GetBackendUri() + "/api/Inquiry", stringContent);

            if (response.IsSuccessStatusCode)
            {
                // The method has no false return: success gives true, and every other status ends
                // in an exception.
                return true;
            }

            throw GenerateExceptionFromNonSuccessStatusCode(response);
        }

        public async Task<InquiryContent> GetInquiryTemplate(string context)
        {
            await RefreshTokenAndAddToHeader();

            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                // The context is escaped so that spaces or ampersands stay inside the query value,
                // and a null context makes Uri.EscapeDataString throw ArgumentNullException before
                // the request.
                var response = await _httpClient.GetAsync("https://" + _backendResolver.GetBackendUri() + "/api/InquiryTemplate?Context=" + Uri.EscapeDataString(context), tokenSource.Token);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsAsync<LorsavoMedia<InquiryContent>>(tokenSource.Token);
                    return content.Payload;
                }

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<bool> GetIoddServiceAvailable()
        {
            await RefreshTokenAndAddToHeader();

            var uri = $"https://{_backendResolver.GetBackendUri()}/api/IoddSearch/state";

            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response = await _httpClient.GetAsync(uri, tokenSource.Token);

                if (response.IsSuccessStatusCode)
                {
                    // This endpoint returns a bare boolean, not a LorsavoMedia envelope.
                    return await response.Content.ReadAsAsync<bool>(tokenSource.Token);
                }

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<FileInfo> DownloadIodd(int vendorId, int deviceId)
        {
            await RefreshTokenAndAddToHeader();

            // Same endpoint as CheckForIoddUpdate, but without SearchReason, and the payload is
            // used to locate a file.
            var uri = $"https://{_backendResolver.GetBackendUri()}/api/IoLinkSensor?VendorId={vendorId}&deviceId={deviceId}";

            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response = await _httpClient.GetAsync(uri, tokenSource.Token);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsAsync<LorsavoMedia<IoLinkSensorInfo>>(tokenSource.Token);

                    // The file name comes from the server payload, and
                    // DownloadFileToTemporaryFolder rejects names that resolve outside the
                    // download folder.
                    var fileInfo = await DownloadFileToTemporaryFolder(content.Links, content.Payload.FileName, "iodd");

                    return fileInfo;
                }

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<IoddSearchResult> SearchIodds(int vendorId,
            int deviceId, 
            string vendorName, 
            string deviceName)
        {
            await RefreshTokenAndAddToHeader();

            // Names are escaped, so an ampersand or a space in a name stays inside its query value.
            var uri = $"https://{_backendResolver.GetBackendUri()}/api/IoddSearch?VendorId={vendorId}&deviceId={deviceId}&vendorName={Uri.EscapeDataString(vendorName ?? string.Empty)}&deviceName={Uri.EscapeDataString(deviceName ?? string.Empty)}";

            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response = await _httpClient.GetAsync(uri, tokenSource.Token);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsAsync<LorsavoMedia<IoddSearchResult>>(tokenSource.Token);

                    return content.Payload;
                }

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<IoLinkSensorInfo> CheckForIoddUpdate(int vendorId, int deviceId, IoddSearchReason reason)
        {
            await RefreshTokenAndAddToHeader();

            // The enum goes out as its integer value, and the method returns the sensor info
            // without downloading anything.
            var uri = $"https://{_backendResolver.GetBackendUri()}/api/IoLinkSensor?VendorId={vendorId}&DeviceId={deviceId}&SearchReason={(int)reason}";

            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response = await _httpClient.GetAsync(uri, tokenSource.Token);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsAsync<LorsavoMedia<IoLinkSensorInfo>>(tokenSource.Token);

                    return content.Payload;
                }

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }


        /// <summary>
        /// No token refresh happens here, so this call does not depend on the token source, though
        /// the Authorization header from any earlier call is still sent.
        /// </summary>
        public async Task<AccountCheck> CheckAccount(string email)
        {
            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response =
                    await _httpClient.GetAsync("https://"+ _backendResolver.GetBackendUri() +
                                               "/api/AccountCheck?mailAddress="+Uri.EscapeDataString(email ?? string.Empty), tokenSource.Token);
                if (response.IsSuccessStatusCode)
                    return await response.Content.ReadAsAsync<AccountCheck>(tokenSource.Token);

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<RegistrationResult> Register(RegistrationDto registration)
        {
            // Register and ValidateRegistration also skip the token step and rely only on the
            // metadata headers.
            var stringContent = new StringContent(JsonConvert.SerializeObject(registration), Encoding.UTF8, "application/json");
            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response =
                    await _httpClient.PostAsync("https://" + _backendResolver.GetBackendUri() + "/api/Registration", stringContent, tokenSource.Token);
                if (response.IsSuccessStatusCode)
                {
                    var registrationResult = await response.Content.ReadAsAsync<LorsavoMedia<RegistrationResult>>(tokenSource.Token);
                    return registrationResult.Payload;
                }

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }



        public async Task<bool> ValidateRegistration(ValidationDto validationDto)
        {
            var stringContent = new StringContent(JsonConvert.SerializeObject(validationDto), Encoding.UTF8, "application/json");
            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response =
                    await _httpClient.PostAsync("https://" + _backendResolver.GetBackendUri() + "/api/Validation", stringContent, tokenSource.Token);
                if (response.IsSuccessStatusCode)
                {
                    // The boolean outcome is in the envelope's Payload, unlike
                    // GetIoddServiceAvailable, which reads a bare bool.
                    var validationResult = await response.Content.ReadAsAsync<LorsavoMedia<bool>>(tokenSource.Token);
                    return validationResult.Payload;
                }

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<bool> DeleteAccount(string accountName)
        {
            await RefreshTokenAndAddToHeader();
            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                // The account deletion is sent as a GET, with the escaped name in the query
                // string.
                var response =
                    await _httpClient.GetAsync("https://" + _backendResolver.GetBackendUri() +
                                               "/api/DeleteAccount?accountName=" + Uri.EscapeDataString(accountName ?? string.Empty), tokenSource.Token);
                if (response.IsSuccessStatusCode)
                {
                    var deleteAccountResult = await response.Content.ReadAsAsync<LorsavoMedia<bool>>(tokenSource.Token);
                    return deleteAccountResult.Payload;
                }

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }


        public async Task<string> CreateTicket(FileInfo ticketContent)
        {
            await RefreshTokenAndAddToHeader();

            // The whole file goes out as one part named "file", carrying the file's own name.
            var form = new MultipartFormDataContent();
            // The file is read completely into memory, and a missing file throws before any
            // request is made.
            var fileData = File.ReadAllBytes(ticketContent.FullName);
            var byteArrayContent = new ByteArrayContent(fileData);
            // The part itself is labelled multipart/form-data rather than with the file's own
            // type.
            byteArrayContent.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data");
            form.Add(byteArrayContent, "file", ticketContent.Name);

            // Uploads get 30 seconds, three times the default timeout.
            using (var tokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(30)))
            {
                var response = await _httpClient.PostAsync("https://"+ _backendResolver.GetBackendUri() + "/api/Feedback", form, tokenSource.Token);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsAsync<LorsavoMedia<string>>(tokenSource.Token);

                    return content.Payload;
                }

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<FileInfo> GetUpdateInfo(string variant)
        {
            await RefreshTokenAndAddToHeader();

            // The variant is placed into the path as given, so "pro" requests
            // /api/Update/update_pro.txt.
            var uri = $"https://" + _backendResolver.GetBackendUri() + "/api/Update/update_"+variant+".txt";

            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var response =
                    await _httpClient.GetAsync(uri, tokenSource.Token);

                if (response.IsSuccessStatusCode)
                {
                    using (var stream = await response.Content.ReadAsStreamAsync())
                    {
                        // The body is read as text, with StreamReader's default encoding
                        // detection, and then written back out as text.
                        var file = await new StreamReader(stream).ReadToEndAsync();

                        // A new GUID name per call means earlier update files are never
                        // overwritten; this path does not create _temporaryFolder if it is
                        // missing.
                        var updateTempFile = Path.Combine(_temporaryFolder, $"{Guid.NewGuid()}.txt");

                        File.WriteAllText(updateTempFile, file);

                        return new FileInfo(updateTempFile);
                    }
                }

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }
        }

        public async Task<IEnumerable<ContentInfo>> GetContent(string id, string context)
        {
            await RefreshTokenAndAddToHeader();
            
            using (var tokenSource = new CancellationTokenSource(_defaultTimeout))
            {
                var url = "https://" + _backendResolver.GetBackendUri() + "/api/Content?id=" + id + "&context="+ context;
                var response = await _httpClient.GetAsync(url, tokenSource.Token);

                if (response.IsSuccessStatusCode)
                {
                    // Content is read as a bare list, without the LorsavoMedia envelope.
                    return await response.Content.ReadAsAsync<IEnumerable<ContentInfo>>(tokenSource.Token);
                }

                throw GenerateExceptionFromNonSuccessStatusCode(response);
            }               
        }

        /// <summary>
        /// Fetches a token and sets it as the bearer value on the shared client, so it must run
        /// before the request it guards.
        /// </summary>
        private async Task RefreshTokenAndAddToHeader()
        {
            var accessToken = await _tokenSource.GetTokenAsync();

            if (string.IsNullOrEmpty(accessToken))
            {
                // A null or empty token stops the call here, before any request goes out.
                throw new InvalidAccessTokenException("Invalid token provided.");
            }

            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        }
        /// <summary>
        /// Finds the link with the given rel, downloads its bytes and stores them under fileName
        /// inside the temporary folder. Returns null when no link matches.
        /// </summary>
        private async Task<FileInfo> DownloadFileToTemporaryFolder(List<Link> links, string fileName, string rel)
        {
            // The rel must match exactly, case included, and only the first match is used.
            var link = links.FirstOrDefault(l => l.Rel == rel);

            if (link == null) return null;

            var catalogUri = link.Ref;
            // The download finishes in memory before any folder or name check, and it is not bound
            // to the caller's cancellation token.
            var w = new WebClient();
            var downloadDataTaskAsync = await w.DownloadDataTaskAsync(catalogUri);

            var solutionTempFolder = new DirectoryInfo(_temporaryFolder);

            // If the folder cannot be created, the file goes to the system temp folder instead.
            if (!solutionTempFolder.Exists)
            {
                try
                {
                    solutionTempFolder.Create();
                }
                catch
                {
                    solutionTempFolder = new DirectoryInfo(Path.GetTempPath());
                }
            }

            // The folder path is normalized to end in exactly one separator, so "C:\tmp" and
            // "C:\tmp\" both become "C:\tmp\" and the prefix test below cannot match a sibling
            // such as "C:\tmp2".
            var solutionTempFolderPath = Path.GetFullPath(solutionTempFolder.FullName)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var solutionTempFilePath = Path.GetFullPath(Path.Combine(solutionTempFolderPath, fileName ?? string.Empty));

            // With folder "C:\tmp\", a fileName of "..\x.zip" resolves to "C:\x.zip" and fails the
            // prefix test; a null or empty name resolves to the folder itself and fails the length
            // test.
            if (!solutionTempFilePath.StartsWith(solutionTempFolderPath, StringComparison.OrdinalIgnoreCase)
                || solutionTempFilePath.Length == solutionTempFolderPath.Length)
            {
                throw new InvalidDataException($"The file name '{fileName}' does not resolve to a file inside the download folder.");
            }

            var solutionTempFile = new FileInfo(solutionTempFilePath);

            // Any file left by an earlier download with the same name is replaced.
            if (solutionTempFile.Exists)
            {
                solutionTempFile.Delete();
            }

            File.WriteAllBytes(solutionTempFile.FullName, downloadDataTaskAsync);

            // Refresh makes the returned FileInfo report the new file's existence and length.
            solutionTempFile.Refresh();

            return solutionTempFile;
        }
        /// <summary>
        /// Reads the body synchronously and throws a BackendException with the status code and body
        /// text itself, so nothing is ever returned to the callers' throw statements.
        /// </summary>
        private Exception GenerateExceptionFromNonSuccessStatusCode(HttpResponseMessage response)
        {
            var responseString = response.Content.ReadAsStringAsync().Result;

            throw new BackendException(response.StatusCode, responseString);
        }
    }
}
