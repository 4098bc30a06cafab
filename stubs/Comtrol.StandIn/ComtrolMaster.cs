// Stands in for a Comtrol 8-port IO-Link master (a device) on 127.0.0.1: a Modbus TCP server
// (functions 3 and 16 on holding registers, on a free port) whose holding registers keep what is
// written, and the /support web page on port 80, written from ModelName, SerialNumber,
// HardwareVersion and MacAddress. The master's register map is not in the code, so no register
// here means anything to the plugin.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Comtrol.StandIn
{
    public sealed class ComtrolMaster : IDisposable
    {
        private readonly ushort[] _registers = new ushort[65536];
        private readonly TcpListener _modbus = new TcpListener(IPAddress.Loopback, 0);
        private readonly HttpListener _web = new HttpListener();

        public ComtrolMaster()
        {
            _modbus.Start();
            ModbusPort = ((IPEndPoint)_modbus.LocalEndpoint).Port;
            Task.Run(ServeModbus);
            _web.Prefixes.Add("http://127.0.0.1:80/");
            _web.Start();
            Task.Run(ServeWeb);
        }

        public int ModbusPort { get; }

        public string ModelName { get; set; } = string.Empty;

        public string SerialNumber { get; set; } = string.Empty;

        public string HardwareVersion { get; set; } = string.Empty;

        public string MacAddress { get; set; } = string.Empty;

        public void Dispose()
        {
            _modbus.Stop();
            _web.Close();
        }

        private async Task ServeModbus()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _modbus.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }

                _ = Task.Run(() => Talk(client));
            }
        }

        private async Task Talk(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                try
                {
                    while (true)
                    {
                        var header = new byte[7];
                        await stream.ReadExactlyAsync(header);
                        var pdu = new byte[(header[4] << 8 | header[5]) - 1];
                        await stream.ReadExactlyAsync(pdu);
                        var reply = Answer(pdu);
                        var frame = header.Take(4).Concat(new[] { (byte)((reply.Length + 1) >> 8), (byte)(reply.Length + 1), header[6] })
                            .Concat(reply).ToArray();
                        await stream.WriteAsync(frame);
                    }
                }
                catch (Exception)
                {
                    // The client closed the connection.
                }
            }
        }

        private byte[] Answer(byte[] pdu)
        {
            var address = pdu[1] << 8 | pdu[2];
            var count = pdu[3] << 8 | pdu[4];
            lock (_registers)
            {
                switch (pdu[0])
                {
                    case 3 when count is >= 1 and <= 125 && address + count <= _registers.Length:
                        return new byte[] { 3, (byte)(count * 2) }.Concat(_registers.Skip(address).Take(count)
                            .SelectMany(r => new[] { (byte)(r >> 8), (byte)r })).ToArray();
                    case 16 when count is >= 1 and <= 123 && address + count <= _registers.Length && pdu.Length == 6 + count * 2:
                        for (var i = 0; i < count; i++)
                        {
                            _registers[address + i] = (ushort)(pdu[6 + 2 * i] << 8 | pdu[7 + 2 * i]);
                        }

                        return pdu.Take(5).ToArray();
                    case 3:
                    case 16:
                        // Illegal data address.
                        return new byte[] { (byte)(pdu[0] | 0x80), 2 };
                    default:
                        // Illegal function.
                        return new byte[] { (byte)(pdu[0] | 0x80), 1 };
                }
            }
        }

        private async Task ServeWeb()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await _web.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                var found = context.Request.Url.AbsolutePath == "/support";
                var page = found
                    ? $"<html><body>\r\n<div id=\"modelname\">{ModelName}</div>\r\n<table>\r\n" +
                      $"<tr><td>Serial Number</td>\r\n<td>{SerialNumber}</td></tr>\r\n" +
                      $"<tr><td>Hardware Version</td>\r\n<td>{HardwareVersion}</td></tr>\r\n" +
                      $"<tr><td>MAC Address</td>\r\n<td>{MacAddress}</td></tr>\r\n</table>\r\n</body></html>"
                    : "Not found";
                var bytes = Encoding.UTF8.GetBytes(page);
                context.Response.StatusCode = found ? 200 : 404;
                context.Response.ContentType = "text/html";
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
            }
        }
    }
}
