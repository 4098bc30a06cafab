// Stands in for a Comtrol 8-port IO-Link master (a device) on 127.0.0.1: the Modbus TCP end the
// plugin connects to (on a free port), and the /support web page on port 80, written from
// ModelName, SerialNumber, HardwareVersion and MacAddress. The master's register map is not in the
// code, so no register is served.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Comtrol.StandIn
{
    public sealed class ComtrolMaster : IDisposable
    {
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
            // The plugin only connects: the master's register map is not in the code, so nothing
            // is read or written over the connection.
            while (true)
            {
                try
                {
                    (await _modbus.AcceptTcpClientAsync()).Dispose();
                }
                catch (Exception)
                {
                    return;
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
