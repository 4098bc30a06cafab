// Stands in for an Ethernet IO-Link master (a device) that offers the REST API of the IO-Link JSON
// integration. It serves, over HttpListener on 127.0.0.1 and a free port, the routes the master
// plugins' client calls, for master 1 and its eight ports: identification, port status and
// configuration, process data in and out, device parameters by index and subindex, and device
// events. It keeps all of it in memory: what a test puts on a port (a device, its parameters,
// process data in and events) and what the client writes (configuration, process data out,
// parameters). Reads are open; writes (POST) need the credentials it was made with, by HTTP basic
// or digest authentication. A parameter never written answers IO-Link error 0x8011.
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonIoLinkMaster.StandIn
{
    public class JsonIoLinkMasterStandIn : IDisposable
    {
        private const string Realm = "IO-Link master";

        private readonly HttpListener _listener = new HttpListener();
        private readonly AuthenticationSchemes _scheme;
        private readonly string _userName;
        private readonly string _password;
        private readonly HashSet<string> _nonces = new HashSet<string>();
        private readonly object _lock = new object();

        /// <summary>
        /// Binds 127.0.0.1 on a free port (Port) and starts answering; writes need the given
        /// credentials by the given scheme (Basic or Digest).
        /// </summary>
        public JsonIoLinkMasterStandIn(AuthenticationSchemes scheme, string userName, string password)
        {
            _scheme = scheme;
            _userName = userName;
            _password = password;

            for (var i = 1; i <= 8; i++)
            {
                Ports[i] = new StandInPort();
            }

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            _listener.Start();
            Task.Run(Serve);
        }

        public int Port { get; }

        /// <summary>
        /// The master's identification.
        /// </summary>
        public int VendorId { get; set; }
        public string SerialNumber { get; set; } = "";

        /// <summary>
        /// Ports 1 to 8.
        /// </summary>
        public Dictionary<int, StandInPort> Ports { get; } = new Dictionary<int, StandInPort>();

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
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        body = await reader.ReadToEndAsync();
                    }

                    lock (_lock)
                    {
                        Answer(context.Request, body, context.Response);
                    }
                }
                catch (Exception e)
                {
                    Write(context.Response, HttpStatusCode.InternalServerError, new JObject { ["code"] = 500, ["message"] = e.Message });
                }
            }
        }

        private void Answer(HttpListenerRequest request, string body, HttpListenerResponse response)
        {
            var post = request.HttpMethod == "POST";
            if (post && !IsAuthorized(request))
            {
                response.AddHeader("WWW-Authenticate", Challenge());
                Write(response, HttpStatusCode.Unauthorized, new JObject { ["code"] = 401, ["message"] = "Not authorized" });
                return;
            }

            var path = request.Url!.AbsolutePath.TrimEnd('/');
            var sent = post && body.Length > 0 ? JObject.Parse(body) : null;

            if (path == "/iolink/v1/masters/1/identification")
            {
                Json(response, new JObject
                {
                    ["vendorId"] = VendorId,
                    ["serialNumber"] = SerialNumber
                });
                return;
            }

            var match = Regex.Match(path, @"^/iolink/v1/masters/1/ports/(\d+)/(status|configuration)$");
            if (match.Success && Ports.TryGetValue(int.Parse(match.Groups[1].Value), out var port))
            {
                if (match.Groups[2].Value == "status")
                {
                    Json(response, new JObject { ["statusInfo"] = port.StatusInfo });
                }
                else if (post)
                {
                    port.Mode = (string)sent!["mode"] ?? port.Mode;
                    port.IqConfiguration = (string)sent["iqConfiguration"] ?? port.IqConfiguration;
                    response.StatusCode = (int)HttpStatusCode.NoContent;
                    response.Close();
                }
                else
                {
                    Json(response, new JObject
                    {
                        ["mode"] = port.Mode,
                        ["iqConfiguration"] = port.IqConfiguration
                    });
                }

                return;
            }

            match = Regex.Match(path, @"^/iolink/v1/devices/master1port(\d+)/(.+)$");
            if (!match.Success || !Ports.TryGetValue(int.Parse(match.Groups[1].Value), out port) || !port.DeviceConnected)
            {
                Write(response, HttpStatusCode.NotFound, new JObject { ["code"] = 404, ["message"] = "No such resource" });
                return;
            }

            var route = match.Groups[2].Value;
            if (route == "processdata/getdata/value")
            {
                Json(response, ProcessData(port, port.ProcessDataIn));
            }
            else if (route == "processdata/setdata/value")
            {
                Json(response, ProcessData(port, port.ProcessDataOut));
            }
            else if (route == "processdata/value" && post)
            {
                port.ProcessDataOut = sent!["iolink"]!["value"]!.ToObject<byte[]>()!;
                response.StatusCode = (int)HttpStatusCode.NoContent;
                response.Close();
            }
            else if (route == "events")
            {
                Json(response, new JArray(port.Events));
            }
            else if ((match = Regex.Match(route, @"^parameters/(\d+)(?:/subindices/(\d+))?/value$")).Success)
            {
                var key = (int.Parse(match.Groups[1].Value), match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 0);
                if (post)
                {
                    port.Parameters[key] = sent!["value"]!.ToObject<byte[]>()!;
                    response.StatusCode = (int)HttpStatusCode.NoContent;
                    response.Close();
                }
                else if (port.Parameters.TryGetValue(key, out var value))
                {
                    Json(response, new JObject { ["value"] = new JArray(value.Select(b => (int)b)) });
                }
                else
                {
                    Write(response, HttpStatusCode.InternalServerError, new JObject
                    {
                        ["code"] = 500,
                        ["message"] = "IO-Link error",
                        ["iolinkError"] = new JObject { ["code"] = 0x8011, ["message"] = "Index not available" }
                    });
                }
            }
            else
            {
                Write(response, HttpStatusCode.NotFound, new JObject { ["code"] = 404, ["message"] = "No such resource" });
            }
        }

        /// <summary>
        /// Process data is valid while the device on the port is online.
        /// </summary>
        private static JObject ProcessData(StandInPort port, byte[] data)
        {
            return new JObject { ["iolink"] = new JObject { ["valid"] = port.StatusInfo == "DEVICE_ONLINE", ["value"] = new JArray(data.Select(b => (int)b)) } };
        }

        #region Authentication

        private string Challenge()
        {
            if (_scheme == AuthenticationSchemes.Basic)
            {
                return $"Basic realm=\"{Realm}\"";
            }

            var nonce = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            _nonces.Add(nonce);
            return $"Digest realm=\"{Realm}\", qop=\"auth\", nonce=\"{nonce}\", algorithm=MD5";
        }

        private bool IsAuthorized(HttpListenerRequest request)
        {
            var authorization = request.Headers["Authorization"];
            if (authorization == null)
            {
                return false;
            }

            if (_scheme == AuthenticationSchemes.Basic)
            {
                return authorization.StartsWith("Basic ")
                       && Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))) == $"{_userName}:{_password}";
            }

            if (!authorization.StartsWith("Digest "))
            {
                return false;
            }

            var fields = Regex.Matches(authorization.Substring(7), @"(\w+)=(?:""([^""]*)""|([^,\s]+))")
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
            string Field(string name) => fields.TryGetValue(name, out var value) ? value : "";

            if (Field("username") != _userName || !_nonces.Contains(Field("nonce")))
            {
                return false;
            }

            var ha1 = Md5($"{_userName}:{Realm}:{_password}");
            var ha2 = Md5($"{request.HttpMethod}:{Field("uri")}");
            var expected = Field("qop") == "auth"
                ? Md5($"{ha1}:{Field("nonce")}:{Field("nc")}:{Field("cnonce")}:auth:{ha2}")
                : Md5($"{ha1}:{Field("nonce")}:{ha2}");
            return Field("response") == expected;
        }

        private static string Md5(string text) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();

        #endregion

        private static void Json(HttpListenerResponse response, JToken json) => Write(response, HttpStatusCode.OK, json);

        private static void Write(HttpListenerResponse response, HttpStatusCode status, JToken json)
        {
            var bytes = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
            response.StatusCode = (int)status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }

    /// <summary>
    /// One port of the master and the device on it.
    /// </summary>
    public class StandInPort
    {
        /// <summary>
        /// The port mode as the JSON integration names it (DEACTIVATED, IOLINK_MANUAL,
        /// IOLINK_AUTOSTART, DIGITAL_INPUT, DIGITAL_OUTPUT) and the pin 2 configuration.
        /// </summary>
        public string Mode { get; set; } = "DEACTIVATED";
        public string IqConfiguration { get; set; } = "NOT_SUPPORTED";

        /// <summary>
        /// A device is plugged into the port.
        /// </summary>
        public bool DeviceConnected { get; set; }

        /// <summary>
        /// Parameters by index and subindex (0: the whole parameter), as the device holds them.
        /// </summary>
        public Dictionary<(int Index, int Subindex), byte[]> Parameters { get; } = new Dictionary<(int Index, int Subindex), byte[]>();

        public byte[] ProcessDataIn { get; set; } = [];
        public byte[] ProcessDataOut { get; set; } = [];

        /// <summary>
        /// The events the device reported, oldest first.
        /// </summary>
        public List<JObject> Events { get; } = new List<JObject>();

        /// <summary>
        /// The status follows the mode and whether a device is plugged in.
        /// </summary>
        public string StatusInfo => Mode switch
        {
            "IOLINK_AUTOSTART" or "IOLINK_MANUAL" => DeviceConnected ? "DEVICE_ONLINE" : "COMMUNICATION_LOST",
            "DIGITAL_INPUT" => "DIGITAL_INPUT_C/Q",
            "DIGITAL_OUTPUT" => "DIGITAL_OUTPUT_C/Q",
            _ => "DEACTIVATED"
        };

        /// <summary>
        /// The device reports an event: its time as the master writes it, its severity (ERROR,
        /// WARNING, NOTICE, ...), mode (SINGLE_SHOT, APPEARS, DISAPPEARS) and code.
        /// </summary>
        public void AddEvent(string time, string severity, string mode, int code)
        {
            Events.Add(new JObject
            {
                ["time"] = time,
                ["severity"] = severity,
                ["message"] = new JObject { ["code"] = code, ["mode"] = mode }
            });
        }
    }
}
