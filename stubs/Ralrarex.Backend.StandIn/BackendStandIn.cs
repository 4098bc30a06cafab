// Stands in for the maker's backend server (the routes Ralrarex.Backend.Client calls), which
// cannot be had. It serves them over HttpListener on 127.0.0.1 from a data folder and keeps what
// it is sent there:
//   catalog/catalog_YYYYMMDD.zip      catalog files; the highest version is the latest
//   iodd/index.json, iodd/<file>      IODD entries (IoddEntry) and their files
//   content/<id>/<context>            content files; an empty one is reported not valid
//   inquiry-templates/<context>.json  inquiry templates (InquiryContent)
//   update/update_<variant>.txt       update info
//   extensions.json                   the account's extensions (ExtensionInfo list); none if absent
//   inquiries/, tickets/<id>/         inquiries and feedback files as they were posted
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Ralrarex.Backend.Contracts;

namespace Ralrarex.Backend.StandIn
{
    public class BackendStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _dataFolder;
        private readonly Dictionary<string, Registration> _registrations = new Dictionary<string, Registration>();

        /// <summary>
        /// Binds 127.0.0.1 on a free port and starts answering; Address is the base address.
        /// </summary>
        public BackendStandIn(string dataFolder)
        {
            _dataFolder = Path.GetFullPath(dataFolder);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Address);
            _listener.Start();
            Task.Run(Serve);
        }

        public string Address { get; }

        public void Dispose() => _listener.Close();

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                try
                {
                    await Answer(context.Request, context.Response);
                }
                catch (Exception e)
                {
                    Write(context.Response, HttpStatusCode.InternalServerError, e.Message);
                }
            }
        }

        private async Task Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath.Trim('/');
            var query = HttpUtility.ParseQueryString(request.Url.Query);
            var route = path.ToLowerInvariant();

            if (route.StartsWith("files/"))
            {
                var file = FileIn(path.Substring(6));
                if (file.Exists) WriteBytes(response, File.ReadAllBytes(file.FullName));
                else Write(response, HttpStatusCode.NotFound, "No such file.");
                return;
            }

            switch (route)
            {
                // Account routes take no token: they serve users who are not signed in.
                case "api/accountcheck":
                    var mine = _registrations.Values.Where(r => string.Equals(r.Dto.EMail, query["mailAddress"], StringComparison.OrdinalIgnoreCase)).ToList();
                    Json(response, new AccountCheck
                    {
                        WorkAccountExists = mine.Any(r => !r.Dto.UsePersonalAccount),
                        PersonalAccountExists = mine.Any(r => r.Dto.UsePersonalAccount),
                        CanUseWorkAccount = mine.Any(r => !r.Dto.UsePersonalAccount && r.Validated),
                        CanUsePersonalAccount = mine.Any(r => r.Dto.UsePersonalAccount && r.Validated),
                    });
                    return;
                case "api/registration":
                    var registration = new Registration { Dto = await Body<RegistrationDto>(request), Challenge = Guid.NewGuid().ToString("N").Substring(0, 8) };
                    var correlationId = Guid.NewGuid().ToString();
                    _registrations[correlationId] = registration;
                    Json(response, new LorsavoMedia<RegistrationResult>(new RegistrationResult { CorrelationId = correlationId, Challenge = registration.Challenge }));
                    return;
                case "api/validation":
                    var validation = await Body<ValidationDto>(request);
                    var valid = _registrations.TryGetValue(validation.CorrelationId ?? "", out var pending) && pending.Challenge == validation.Response;
                    if (valid) pending.Validated = true;
                    Json(response, new LorsavoMedia<bool>(valid));
                    return;
            }

            if (request.Headers["Authorization"]?.StartsWith("Bearer ") != true)
            {
                Write(response, HttpStatusCode.Unauthorized, "No bearer token.");
                return;
            }

            switch (route)
            {
                case "api/catalog":
                    var catalog = Files("catalog").Where(f => CatalogInfo.CheckFileNamePattern(f.Name))
                        .OrderByDescending(f => CatalogInfo.ExtractVersionFromFileName(f.Name)).FirstOrDefault();
                    if (catalog == null) { Write(response, HttpStatusCode.NotFound, "No catalog published."); return; }
                    var catalogUri = Link(request, "catalog/" + catalog.Name);
                    Json(response, new LorsavoMedia<CatalogInfo>(
                        new CatalogInfo { Version = CatalogInfo.ExtractVersionFromFileName(catalog.Name), Size = (int)catalog.Length, Uri = new Uri(catalogUri) },
                        new List<Link> { new Link { Rel = "download", Ref = catalogUri } }));
                    return;
                case "api/ioddsearch/state":
                    Json(response, FileIn("iodd/index.json").Exists);
                    return;
                case "api/ioddsearch":
                    var found = Iodds().Where(e => Matches(e, query)).ToList();
                    Json(response, new LorsavoMedia<IoddSearchResult>(new IoddSearchResult(found.Count, found.Select(e =>
                        new IoddDevice(e.VendorId, e.DeviceId, e.VendorName, e.DeviceName, e.ArticleNumber, e.IoLinkRevision, e.IoddVersion)).ToList())));
                    return;
                case "api/iolinksensor":
                    var newest = Iodds().Where(e => e.VendorId.ToString() == query["VendorId"] && e.DeviceId.ToString() == query["DeviceId"])
                        .OrderByDescending(e => Version.TryParse(e.IoddVersion, out var v) ? v : new Version()).FirstOrDefault();
                    if (newest == null) { Write(response, HttpStatusCode.NotFound, "No IODD for this device."); return; }
                    Json(response, new LorsavoMedia<IoLinkSensorInfo>(new IoLinkSensorInfo { FileName = newest.FileName },
                        new List<Link> { new Link { Rel = "iodd", Ref = Link(request, "iodd/" + newest.FileName) } }));
                    return;
                case "api/content":
                    var id = Path.GetFileName(query["id"] ?? "");
                    Json(response, Files("content/" + id).Where(f => f.Name == query["context"]).Select(f => new ContentInfo
                    {
                        IsValid = f.Length > 0, Context = f.Name, Version = f.LastWriteTimeUtc.ToString("yyyyMMddHHmmss"), DownloadUri = new Uri(Link(request, $"content/{id}/{f.Name}"))
                    }).ToList());
                    return;
                case "api/inquirytemplate":
                    var template = FileIn("inquiry-templates/" + Path.GetFileName(query["Context"] ?? "") + ".json");
                    if (!template.Exists) { Write(response, HttpStatusCode.NotFound, "No template for this context."); return; }
                    Json(response, new LorsavoMedia<InquiryContent>(JsonConvert.DeserializeObject<InquiryContent>(File.ReadAllText(template.FullName))));
                    return;
                case "api/inquiry":
                    var inquiries = Directory.CreateDirectory(Path.Combine(_dataFolder, "inquiries"));
                    var inquiry = await Body<InquiryContent>(request);
                    File.WriteAllText(Path.Combine(inquiries.FullName, Guid.NewGuid() + ".json"), JsonConvert.SerializeObject(inquiry));
                    Write(response, HttpStatusCode.Created, "");
                    return;
                case "api/feedback":
                    var tickets = Directory.CreateDirectory(Path.Combine(_dataFolder, "tickets"));
                    var ticketId = (tickets.GetDirectories().Length + 1).ToString();
                    var ticketFolder = tickets.CreateSubdirectory(ticketId);
                    var form = new StreamContent(request.InputStream);
                    form.Headers.ContentType = MediaTypeHeaderValue.Parse(request.ContentType);
                    foreach (var part in (await form.ReadAsMultipartAsync()).Contents)
                    {
                        var name = Path.GetFileName(part.Headers.ContentDisposition.FileName?.Trim('"') ?? "file");
                        File.WriteAllBytes(Path.Combine(ticketFolder.FullName, name), await part.ReadAsByteArrayAsync());
                    }
                    Json(response, new LorsavoMedia<string>(ticketId));
                    return;
                case "api/extension":
                    var extensions = FileIn("extensions.json");
                    Json(response, new LorsavoMedia<List<ExtensionInfo>>(extensions.Exists
                        ? JsonConvert.DeserializeObject<List<ExtensionInfo>>(File.ReadAllText(extensions.FullName))
                        : new List<ExtensionInfo>()));
                    return;
                case "api/deleteaccount":
                    var gone = _registrations.Where(r => string.Equals(r.Value.Dto.EMail, query["accountName"], StringComparison.OrdinalIgnoreCase)).Select(r => r.Key).ToList();
                    gone.ForEach(k => _registrations.Remove(k));
                    Json(response, new LorsavoMedia<bool>(gone.Any()));
                    return;
            }

            if (route.StartsWith("api/update/"))
            {
                var update = FileIn("update/" + Path.GetFileName(path));
                if (update.Exists) WriteBytes(response, File.ReadAllBytes(update.FullName));
                else Write(response, HttpStatusCode.NotFound, "No update info for this variant.");
                return;
            }

            Write(response, HttpStatusCode.NotFound, "No such route.");
        }

        private static bool Matches(IoddEntry entry, System.Collections.Specialized.NameValueCollection query)
        {
            bool Is(string key, int value) => !int.TryParse(query[key], out var wanted) || wanted == 0 || wanted == value;
            bool Has(string key, string value) => string.IsNullOrEmpty(query[key]) || (value ?? "").IndexOf(query[key], StringComparison.OrdinalIgnoreCase) >= 0;
            return Is("VendorId", entry.VendorId) && Is("DeviceId", entry.DeviceId) && Has("vendorName", entry.VendorName) && Has("deviceName", entry.DeviceName);
        }

        private List<IoddEntry> Iodds()
        {
            var index = FileIn("iodd/index.json");
            return index.Exists ? JsonConvert.DeserializeObject<List<IoddEntry>>(File.ReadAllText(index.FullName)) : new List<IoddEntry>();
        }

        /// <summary>
        /// A file below the data folder; a path that leads outside it gives a file that does not exist.
        /// </summary>
        private FileInfo FileIn(string relativePath)
        {
            var full = Path.GetFullPath(Path.Combine(_dataFolder, relativePath));
            return new FileInfo(full.StartsWith(_dataFolder + Path.DirectorySeparatorChar) ? full : Path.Combine(_dataFolder, ".none"));
        }

        private FileInfo[] Files(string folder)
        {
            var directory = new DirectoryInfo(Path.Combine(_dataFolder, folder));
            return directory.Exists ? directory.GetFiles() : new FileInfo[0];
        }

        private static string Link(HttpListenerRequest request, string file) => $"http://{request.Url.Authority}/files/{file}";

        private static async Task<T> Body<T>(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
            }
        }

        private static void Json(HttpListenerResponse response, object value)
        {
            response.ContentType = "application/json";
            WriteBytes(response, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)));
        }

        private static void Write(HttpListenerResponse response, HttpStatusCode status, string text)
        {
            response.StatusCode = (int)status;
            response.ContentType = "text/plain";
            WriteBytes(response, Encoding.UTF8.GetBytes(text));
        }

        private static void WriteBytes(HttpListenerResponse response, byte[] bytes)
        {
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private class Registration
        {
            public RegistrationDto Dto;
            public string Challenge;
            public bool Validated;
        }
    }

    /// <summary>
    /// One line of iodd/index.json: the device an IODD file describes.
    /// </summary>
    public class IoddEntry
    {
        public int VendorId { get; set; }
        public int DeviceId { get; set; }
        public string VendorName { get; set; }
        public string DeviceName { get; set; }
        public string ArticleNumber { get; set; }
        public string IoLinkRevision { get; set; }
        public string IoddVersion { get; set; }
        public string FileName { get; set; }
    }
}
