// Stands in for a SensControl IO-Link device (a device) answering the SensControl protocol over UDP
// on the address it is given. A packet is [command, length of the whole packet, data]; a reply
// echoes the command and its data starts with a six-byte header whose first byte is the status
// (0 for success). Isdu requests [index low, index high, sub-index, read 1 / write 0, 0, 0, value]
// write the value kept under index and sub-index, or read it back in one reply. An index never
// written answers the Isdu error status 0xF7 with the IO-Link error 0x8011, low byte first. Process
// data in and events are sent to the host that spoke last, process data out and the mode are kept
// as written.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SensControl.StandIn
{
    public sealed class SensControlDevice : IDisposable
    {
        private const byte IsduErrorStatus = 0xF7;

        private readonly Dictionary<(ushort index, byte subIndex), byte[]> _isduValues = new Dictionary<(ushort, byte), byte[]>();
        private readonly UdpClient _udpClient;
        private readonly Thread _thread;
        private IPEndPoint _host;

        public SensControlDevice(IPEndPoint endPoint)
        {
            _udpClient = new UdpClient(endPoint);
            _thread = new Thread(Receive) { IsBackground = true, Name = "SensControl stand-in" };
            _thread.Start();
        }

        /// <summary>
        /// Direct parameter pages 1 (0 to 15) and 2 (16 to 31).
        /// </summary>
        public byte[] DirectParameters { get; } = new byte[32];

        public byte[] SerialNumber { get; set; } = new byte[8];

        public string ProductName { get; set; } = string.Empty;

        public string VendorName { get; set; } = string.Empty;

        public string HardwareVersion { get; set; } = string.Empty;

        public string SoftwareVersion { get; set; } = string.Empty;

        public byte Mode { get; private set; }

        public byte[] ProcessDataOut { get; private set; } = Array.Empty<byte>();

        /// <summary>
        /// So many of the next requests go unanswered, as if they were lost.
        /// </summary>
        public int RequestsToLose { get; set; }

        private void SetIsduValue(ushort index, byte subIndex, byte[] value)
        {
            lock (_isduValues)
            {
                _isduValues[(index, subIndex)] = value;
            }
        }

        public byte[] GetIsduValue(ushort index, byte subIndex)
        {
            lock (_isduValues)
            {
                return _isduValues.TryGetValue((index, subIndex), out var value) ? value : null;
            }
        }

        public void SendProcessDataIn(byte[] processData)
        {
            Send(Packet(3, new byte[] { 0, 0, 0 }.Concat(processData)));
        }

        public void SendEvent(byte[] eventData)
        {
            Send(Packet(7, new byte[] { 0, 0, 0 }.Concat(eventData)));
        }

        public void Dispose()
        {
            _udpClient.Dispose();
        }

        private void Receive()
        {
            while (true)
            {
                IPEndPoint sender = null;
                byte[] request;
                try
                {
                    request = _udpClient.Receive(ref sender);
                }
                catch (Exception)
                {
                    return;
                }

                _host = sender;
                if (request.Length < 1 || (request.Length > 1 && request[1] != request.Length))
                {
                    continue;
                }

                // A heartbeat (48) gets no answer.
                if (request[0] == 48)
                {
                    continue;
                }

                if (RequestsToLose > 0)
                {
                    RequestsToLose--;
                    continue;
                }

                foreach (var reply in Answer(request[0], request.Skip(2).ToArray()))
                {
                    Send(reply);
                }
            }
        }

        private IEnumerable<byte[]> Answer(byte command, byte[] data)
        {
            switch (command)
            {
                case 1:
                    return new[] { Packet(command, new byte[] { 0, data[0], 0, 0, 0, 0, DirectParameters[data[0] % 32] }) };
                case 4:
                    return AnswerIsdu(data);
                case 6:
                    ProcessDataOut = data.Skip(2).ToArray();
                    return new[] { Packet(command, new byte[6]) };
                case 8:
                    Mode = data[0];
                    return new[] { Packet(command, new byte[6]) };
                case 9:
                    return new[] { Packet(command, new byte[] { 0, 0, 0, 0, 0, 0, Mode }) };
                case 32:
                    return new[] { Packet(command, new byte[4].Concat(SerialNumber)) };
                case 33:
                case 34:
                case 35:
                case 36:
                    var text = new[] { ProductName, VendorName, HardwareVersion, SoftwareVersion }[command - 33];
                    return new[] { Packet(command, new byte[6].Concat(Encoding.ASCII.GetBytes(text))) };
                default:
                    return Array.Empty<byte[]>();
            }
        }

        private IEnumerable<byte[]> AnswerIsdu(byte[] data)
        {
            var index = (ushort)(data[0] | data[1] << 8);
            var subIndex = data[2];
            if (data[3] == 0)
            {
                SetIsduValue(index, subIndex, data.Skip(6).ToArray());
                return new[] { Packet(4, new byte[6]) };
            }

            var value = GetIsduValue(index, subIndex);
            return value == null
                ? new[] { Packet(4, new byte[] { IsduErrorStatus, 0, 0, 0, 0, 0, 0x11, 0x80 }) }
                : new[] { Packet(4, new byte[6].Concat(value)) };
        }

        private static byte[] Packet(byte command, IEnumerable<byte> data)
        {
            var bytes = data.ToArray();
            return new byte[] { command, (byte)(bytes.Length + 2) }.Concat(bytes).ToArray();
        }

        private void Send(byte[] packet)
        {
            if (_host != null)
            {
                _udpClient.Send(packet, packet.Length, _host);
            }
        }
    }
}
