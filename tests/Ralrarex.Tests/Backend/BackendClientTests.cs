/*
 * Runs BackendClient and RegistrationClient against a BackendStandIn that serves and stores files
 * under a per-test temporary folder. Tests lay out server files with Put, then check what the
 * clients read, search, download or store back. Each client gets a new HttpClient from a factory
 * delegate: the main client sends a bearer token and the registration client sends none. The
 * failure cases are a missing catalog, HTTP errors raised as BackendException with their status
 * code, a path-escaping IODD name, an empty token and a server that never answers.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralrarex.Backend.Client;
using Ralrarex.Backend.Contracts;
using Ralrarex.Backend.StandIn;
using Xunit;

namespace Ralrarex.Tests.Backend
{
    /// <summary>
    /// The clients as the program joins them (BackendClient and RegistrationClient over an
    /// HttpClient factory with a base address and a bearer token), against the backend stand-in.
    /// </summary>
    public class BackendClientTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder per test instance, holding the server root and the downloads;
        /// Dispose deletes it recursively.
        /// </summary>
        private readonly string _data = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ralrarex-backend-" + Guid.NewGuid())).FullName;
        private readonly BackendStandIn _standIn;
        private readonly BackendClient _client;
        private readonly RegistrationClient _registration;

        public BackendClientTests()
        {
            // The server's files live under _data/server, which Put writes into.
            _standIn = new BackendStandIn(Path.Combine(_data, "server"));
            // The factory is called to get an HttpClient, and each call makes a new one aimed at
            // the server's address.
            _client = new BackendClient(() => Task.FromResult(Http(_standIn.Address, "token")), Directory.CreateDirectory(Path.Combine(_data, "downloads")).FullName);
            _registration = new RegistrationClient(() => Task.FromResult(Http(_standIn.Address, null)));
        }

        public void Dispose()
        {
            _standIn.Dispose();
            Directory.Delete(_data, true);
        }

        private static HttpClient Http(string address, string token)
        {
            var httpClient = new HttpClient { BaseAddress = new Uri(address) };
            // With a null token no Authorization header is set; the registration client and the
            // unsigned client rely on this.
            if (token != null) httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return httpClient;
        }

        private string Put(string relativePath, string text)
        {
            var path = Path.Combine(_data, "server", relativePath);
            // Put creates the parent directories, so nested paths such as "catalog/…" work on a
            // fresh root.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public async Task CatalogGivesLatestVersionAndDownloadsItsFile()
        {
            Put("catalog/catalog_20230101.zip", "old");
            // Of the two catalogs, the larger number in the name, 20240202 over 20230101, counts
            // as the latest.
            Put("catalog/catalog_20240202.zip", "new");

            Assert.Equal(20240202, (await _client.GetLatestCatalogVersion()).Version);
            var file = await _client.DownloadLatestCatalog();
            Assert.Equal("catalog_20240202.zip", file.Name);
            Assert.Equal("new", File.ReadAllText(file.FullName));
        }

        [Fact]
        public async Task IoddServiceSearchesDownloadsAndChecksForUpdates()
        {
            // Before iodd/index.json exists, the IODD service reports itself unavailable.
            Assert.False(await _client.GetIoddServiceAvailable());
            // The index holds two versions of the same device 888/7 and one unrelated device.
            Put("iodd/index.json", JsonConvert.SerializeObject(new[]
            {
                new IoddEntry { VendorId = 888, DeviceId = 7, VendorName = "Acme", DeviceName = "TD-100", IoddVersion = "1.0", FileName = "Acme-TD-100-1.0.xml" },
                new IoddEntry { VendorId = 888, DeviceId = 7, VendorName = "Acme", DeviceName = "TD-100", IoddVersion = "1.1", FileName = "Acme-TD-100-1.1.xml" },
                new IoddEntry { VendorId = 42, DeviceId = 9, VendorName = "Other", DeviceName = "XP-200", IoddVersion = "1.0", FileName = "Other-XP-200.xml" },
            }));
            // Only the 1.1 file exists on the server, so the download below must pick that
            // version.
            Put("iodd/Acme-TD-100-1.1.xml", "<IODevice/>");

            Assert.True(await _client.GetIoddServiceAvailable());
            // The lower-case "acme" still matches "Acme".
            var result = await _client.SearchIodds(0, 0, "acme", null);
            // Both versions count in TotalCount, so each version is its own hit.
            Assert.Equal(2, result.TotalCount);
            Assert.All(result.FoundDevices, d => Assert.Equal("TD-100", d.DeviceName));
            Assert.Equal("Acme-TD-100-1.1.xml", (await _client.CheckForIoddUpdate(888, 7, IoddSearchReason.UpdateCheck)).FileName);
            Assert.Equal("<IODevice/>", File.ReadAllText((await _client.DownloadIodd(888, 7)).FullName));
        }

        [Fact]
        public async Task SearchKeepsAnAmpersandInsideTheName()
        {
            Put("iodd/index.json", JsonConvert.SerializeObject(new[]
            {
                new IoddEntry { VendorId = 888, DeviceId = 7, VendorName = "Acme", DeviceName = "TD-100", IoddVersion = "1.0", FileName = "Acme-TD-100.xml" },
                new IoddEntry { VendorId = 42, DeviceId = 9, VendorName = "A&B Sensors", DeviceName = "XP-200", IoddVersion = "1.0", FileName = "AB-XP-200.xml" },
            }));

            // An unescaped & in a URL query would split the term. The single XP-200 hit shows that
            // the whole "A&B" arrived.
            var result = await _client.SearchIodds(0, 0, "A&B", null);
            Assert.Equal("XP-200", Assert.Single(result.FoundDevices).DeviceName);
        }

        [Fact]
        public async Task ContentAndInquiryTemplateAreServedAndAnInquiryIsKept()
        {
            Put($"content/{Constants.HelpVideoContentId}/videolinks.json", "[\"v1\"]");
            Put("inquiry-templates/TD-150.json", JsonConvert.SerializeObject(new InquiryContent { SalesEMail = "sales@example.test", Subject = "About TD-150" }));

            var content = (await _client.GetContent(Constants.HelpVideoContentId, "videolinks.json")).Single();
            // The content entry gives a download URI and context, which FileDownloadHelper uses to
            // fetch the file into the downloads folder.
            var file = await FileDownloadHelper.DownloadFile(content.DownloadUri, content.Context, new DirectoryInfo(Path.Combine(_data, "downloads")));
            Assert.Equal("[\"v1\"]", File.ReadAllText(file.FullName));
            Assert.Equal("About TD-150", (await _client.GetInquiryTemplate("TD-150")).Subject);

            Assert.True(await _client.SendInquiry(new InquiryContent { EMail = "user@example.test", Subject = "Price?" }));
            // The server keeps each inquiry as one JSON file under inquiries, so exactly one file
            // exists.
            var kept = Directory.GetFiles(Path.Combine(_data, "server", "inquiries")).Single();
            Assert.Equal("Price?", JsonConvert.DeserializeObject<InquiryContent>(File.ReadAllText(kept)).Subject);
        }

        [Fact]
        public async Task ExtensionsUpdateInfoAndFeedbackTicket()
        {
            // With no extension files on the server, the list is empty rather than an error.
            Assert.Empty(await _client.GetExtensions());

            Put("update/update_standard.txt", "2.4.0");
            // The channel name forms the file name: "standard" reads update/update_standard.txt.
            Assert.Equal("2.4.0", File.ReadAllText((await _client.GetUpdateInfo("standard")).FullName));

            var log = new FileInfo(Path.Combine(_data, "log.zip"));
            File.WriteAllText(log.FullName, "log lines");
            var ticketId = await _client.CreateTicket(log);
            // The ticket's upload is stored under tickets/<ticketId> and keeps its file name,
            // log.zip.
            Assert.Equal("log lines", File.ReadAllText(Path.Combine(_data, "server", "tickets", ticketId, "log.zip")));
        }

        [Fact]
        public async Task AccountIsRegisteredValidatedCheckedAndDeleted()
        {
            // The + would become a space if sent unescaped in a query or form body; the later
            // checks find the same account.
            const string mail = "new+user@example.test";
            Assert.False((await _registration.CheckAccount(mail)).PersonalAccountExists);

            var registered = await _registration.Register(new RegistrationDto { EMail = mail, UsePersonalAccount = true });
            // A wrong challenge is refused, and the account is still not usable afterwards.
            Assert.False(await _registration.ValidateRegistration(new ValidationDto(registered.CorrelationId, "wrong")));
            Assert.False((await _registration.CheckAccount(mail)).CanUsePersonalAccount);
            // The correct challenge is the one returned by Register for the same correlation id.
            Assert.True(await _registration.ValidateRegistration(new ValidationDto(registered.CorrelationId, registered.Challenge)));
            var check = await _registration.CheckAccount(mail);
            Assert.True(check.CanUsePersonalAccount);
            Assert.False(check.WorkAccountExists);

            // Deleting goes through the main client with its bearer token, not through the
            // registration client.
            Assert.True(await _client.DeleteAccount(mail));
            Assert.False((await _registration.CheckAccount(mail)).PersonalAccountExists);
        }

        [Fact]
        public async Task MissingCatalogIsNullOtherFailuresThrow()
        {
            // With no catalog files at all, both calls yield null instead of throwing.
            Assert.Null(await _client.GetLatestCatalogVersion());
            Assert.Null(await _client.DownloadLatestCatalog());

            var missing = await Assert.ThrowsAsync<BackendException>(() => _client.GetInquiryTemplate("unknown"));
            // Other HTTP failures surface as BackendException carrying the status code, here 404.
            Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
            var unsigned = new BackendClient(() => Task.FromResult(Http(_standIn.Address, null)), _data);
            // A client without a token gets 401 from the server.
            Assert.Equal(HttpStatusCode.Unauthorized, (await Assert.ThrowsAsync<BackendException>(() => unsigned.GetExtensions())).StatusCode);

            // A server-given IODD name that leads out of the download folder is refused.
            Put("iodd/index.json", JsonConvert.SerializeObject(new[] { new IoddEntry { VendorId = 1, DeviceId = 2, FileName = "../escape.xml" } }));
            // "../escape.xml" would resolve outside the download folder, so the download throws
            // InvalidDataException.
            await Assert.ThrowsAsync<InvalidDataException>(() => _client.DownloadIodd(1, 2));
        }

        [Fact]
        public async Task EmptyTokenIsRefusedBeforeAnyRequest()
        {
            // The resolver is given the server's authority, host and port, and the token source
            // yields an empty string.
            var client = new Client(new Resolver { Host = new Uri(_standIn.Address).Authority }, new EmptyToken(), new ClientMetadata { ApplicationVersion = "1.0" }, _data);
            // The empty token fails as InvalidAccessTokenException.
            await Assert.ThrowsAsync<InvalidAccessTokenException>(() => client.GetLatestCatalogVersion());
        }

        [Fact]
        public async Task SilentBackendTimesOutAfterTenSeconds()
        {
            // Port 0 lets the system choose a free port. The listener never accepts or answers, so
            // a request waits until the client gives up.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                var address = $"http://127.0.0.1:{((IPEndPoint)silent.LocalEndpoint).Port}/";
                var client = new BackendClient(() => Task.FromResult(Http(address, "token")), _data);
                // ThrowsAnyAsync also accepts derived types such as TaskCanceledException.
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => client.GetIoddServiceAvailable());
            }
            finally
            {
                // Stopping in finally frees the port even when the assertion fails.
                silent.Stop();
            }
        }

        private class Resolver : IBackendResolver
        {
            public string Host;
            public string GetBackendUri() => Host;
        }

        private class EmptyToken : ITokenSource
        {
            public Task<string> GetTokenAsync() => Task.FromResult(string.Empty);
        }
    }
}
