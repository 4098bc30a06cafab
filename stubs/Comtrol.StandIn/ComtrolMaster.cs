// Stands in for a Comtrol 8-port IO-Link master (a device) on 127.0.0.1: a Modbus TCP server
// (functions 3 and 16 on holding registers, on a free port) and the /support web page on port 80,
// written from ModelName, SerialNumber, HardwareVersion and MacAddress. The registers keep what is
// written. The register layout is the one the Comtrol plugin's ModbusApi uses (its own, see the
// README; not checked against a real master): per port process data in [device state, valid flag,
// 16 registers of data] from register 0, process data out (16 registers a port) from 1000, and an
// ISDU block of 128 registers a port from 2000 [command, index, sub-index, length, IO-Link error,
// data]. Writing a command (1 read, 2 write) runs it on the device's parameters kept by port,
// index and sub-index; an index never written answers the IO-Link error 0x8011.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Comtrol.StandIn
{
    public sealed class ComtrolMaster : IDisposable
    {
        private const int IsduAddress = 2000;
        private const int IsduSize = 128;

        private readonly ushort[] _registers = new ushort[65536];
        private readonly Dictionary<(int port, int index, int subIndex), byte[]> _parameters = new Dictionary<(int, int, int), byte[]>();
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

        /// <summary>
        /// What the device on a port sends: its state (0 none, 1 operational, 2 error), whether its
        /// process data in is valid, and the data.
        /// </summary>
        public void SetProcessDataIn(int port, int state, bool valid, byte[] data)
        {
            var address = (port - 1) * 18;
            lock (_registers)
            {
                _registers[address] = (ushort)state;
                _registers[address + 1] = (ushort)(valid ? 1 : 0);
                Array.Clear(_registers, address + 2, 16);
                Store(address + 2, data);
            }
        }

        public byte[] GetProcessDataOut(int port)
        {
            lock (_registers)
            {
                return Load(1000 + (port - 1) * 16, 32);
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

                        RunIsdu(address);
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

        /// <summary>
        /// A write to the command register of a port's ISDU block runs the request there.
        /// </summary>
        private void RunIsdu(int address)
        {
            if (address < IsduAddress || (address - IsduAddress) % IsduSize != 0 || address >= IsduAddress + 8 * IsduSize)
            {
                return;
            }

            var port = (address - IsduAddress) / IsduSize + 1;
            var key = (port, (int)_registers[address + 1], (int)_registers[address + 2]);
            ushort error = 0;
            if (_registers[address] == 2)
            {
                SetParameter(key.port, key.Item2, key.Item3, Load(address + 5, _registers[address + 3]));
            }
            else
            {
                var value = GetParameter(key.port, key.Item2, key.Item3);
                if (value == null)
                {
                    error = 0x8011;
                }
                else
                {
                    _registers[address + 3] = (ushort)value.Length;
                    Store(address + 5, value);
                }
            }

            _registers[address + 4] = error;
            _registers[address] = 0;
        }

        private void Store(int address, byte[] data)
        {
            for (var i = 0; i < data.Length; i++)
            {
                var shift = i % 2 == 0 ? 8 : 0;
                var register = address + i / 2;
                _registers[register] = (ushort)(_registers[register] & ~(0xFF << shift) | data[i] << shift);
            }
        }

        private byte[] Load(int address, int length)
        {
            return Enumerable.Range(0, length).Select(i => (byte)(_registers[address + i / 2] >> (i % 2 == 0 ? 8 : 0))).ToArray();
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
