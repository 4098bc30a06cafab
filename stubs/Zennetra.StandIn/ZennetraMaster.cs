// Stands in for a Zennetra IO-Link master (a device) with its JSON interface: every request is a
// POST of {cid, adr, code, data} to the root URI on 127.0.0.1, answered with {cid, code, data}.
// The master keeps data points by path (e.g. "/deviceinfo/vendor", "/iolinkmaster/port[1]/mode",
// ".../iolinkdevice/status", ".../pdin", ".../pdout", ".../iolinkevent"): "<path>/getdata" and
// "/getdatamulti" read them (a point never set answers 530, requested data invalid),
// "<path>/setdata" writes its "newvalue". The devices' parameters are kept by port, index and
// sub-index: "iolwriteacyclic" writes one, "iolreadacyclic" reads it back as hex, and an index never
// written answers 531 with the IO-Link error "8011". "getidentity" gives the master's name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zennetra.StandIn
{
    /// <summary>
    /// Serves the JSON interface on a free loopback port, found by briefly binding a TcpListener to
    /// port 0. Serve answers one request at a time: it parses the body, lets Answer pick the reply
    /// by the adr field, copies the request's cid into it and closes the response. Answer tries
    /// getdatamulti, getidentity, the acyclic pattern and then the getdata and setdata suffixes,
    /// and gives code 400 for any other address. Tests seed and read the same state through Set,
    /// Get, SetParameter and GetParameter, each under a lock.
    /// </summary>
    public sealed class ZennetraMaster : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, JToken> _data = new Dictionary<string, JToken>();
        private readonly Dictionary<(int port, int index, int subIndex), byte[]> _parameters = new Dictionary<(int, int, int), byte[]>();

        public ZennetraMaster()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            _listener.Start();
            Task.Run(Serve);
        }

        public int Port { get; }

        public string Name { get; set; } = string.Empty;

        public void Set(string path, JToken value)
        {
            lock (_data)
            {
                _data[path] = value;
            }
        }

        public JToken Get(string path)
        {
            lock (_data)
            {
                return _data.TryGetValue(path, out var value) ? value : null;
            }
        }

        public void SetParameter(int port, int index, int subIndex, byte[] value)
        {
            lock (_parameters)
            {
                _parameters[(port, index, subIndex)] = value;
            }
        }

        public byte[] GetParameter(int port, int index, int subIndex)
        {
            lock (_parameters)
            {
                return _parameters.TryGetValue((port, index, subIndex), out var value) ? value : null;
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    var request = JObject.Parse(await reader.ReadToEndAsync());
                    var reply = Answer((string)request["adr"], request["data"] as JObject ?? new JObject());
                    reply["cid"] = request["cid"];
                    var bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                    context.Response.ContentType = "application/json";
                    await context.Response.OutputStream.WriteAsync(bytes);
                    context.Response.Close();
                }
            }
        }

        private JObject Answer(string address, JObject data)
        {
            if (address == "/getdatamulti")
            {
                var points = new JObject();
                foreach (var path in data["datatosend"].Values<string>())
                {
                    var value = Get(path);
                    points[path] = value == null ? new JObject { ["code"] = 530 } : new JObject { ["code"] = 200, ["data"] = value };
                }

                return new JObject { ["code"] = 200, ["data"] = points };
            }

            if (address == "getidentity")
            {
                return new JObject { ["code"] = 200, ["data"] = new JObject { ["iot"] = new JObject { ["name"] = Name } } };
            }

            var acyclic = Regex.Match(address, @"^/iolinkmaster/port\[(\d+)\]/iolinkdevice/iol(read|write)acyclic$");
            if (acyclic.Success)
            {
                var key = (int.Parse(acyclic.Groups[1].Value), (int)data["index"], (int)data["subindex"]);
                if (acyclic.Groups[2].Value == "write")
                {
                    SetParameter(key.Item1, key.Item2, key.Item3, FromHex((string)data["value"]));
                    return new JObject { ["code"] = 200 };
                }

                var value = GetParameter(key.Item1, key.Item2, key.Item3);
                return value == null
                    ? new JObject { ["code"] = 531, ["error"] = "8011" }
                    : new JObject { ["code"] = 200, ["data"] = new JObject { ["value"] = string.Concat(value.Select(b => b.ToString("X2"))) } };
            }

            if (address.EndsWith("/getdata"))
            {
                var value = Get(address.Substring(0, address.Length - "/getdata".Length));
                return value == null ? new JObject { ["code"] = 530 } : new JObject { ["code"] = 200, ["data"] = new JObject { ["value"] = value } };
            }

            if (address.EndsWith("/setdata"))
            {
                Set(address.Substring(0, address.Length - "/setdata".Length), data["newvalue"]);
                return new JObject { ["code"] = 200 };
            }

            return new JObject { ["code"] = 400 };
        }

        private static byte[] FromHex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }
    }
}
