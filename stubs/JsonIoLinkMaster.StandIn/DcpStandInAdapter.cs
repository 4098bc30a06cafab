// Stands in for a network adapter (a SharpPcap capture device) with PROFINET devices on its
// network, where capturing real frames needs rights and hardware a test machine lacks. The frames
// sent on it reach the devices; a DCP identify request (to all) gets one identify response from
// each device (vendor and device id, IP settings), and a DCP set request to a
// device's MAC address for its IP settings changes them and is acknowledged. The answers arrive as
// captured packets while the capture runs.
using System.Net;
using System.Net.NetworkInformation;
using PacketDotNet;
using SharpPcap;

namespace JsonIoLinkMaster.StandIn
{
    public class DcpStandInAdapter : ILiveDevice
    {
        public DcpStandInAdapter(PhysicalAddress macAddress)
        {
            MacAddress = macAddress;
        }

        public event PacketArrivalEventHandler OnPacketArrival;
        public event CaptureStoppedEventHandler OnCaptureStopped;

        /// <summary>
        /// The devices on the adapter's network.
        /// </summary>
        public List<DcpStandInDevice> Devices { get; } = new List<DcpStandInDevice>();

        public string Name => "standin0";
        public string Description => "DCP stand-in network";
        public string LastError => "";
        public string Filter { get; set; }
        public PhysicalAddress MacAddress { get; }
        public LinkLayers LinkType => LinkLayers.Ethernet;
        public bool Started { get; private set; }
        public TimeSpan StopCaptureTimeout { get; set; }
        public ICaptureStatistics Statistics => null;
        public TimestampResolution TimestampResolution => TimestampResolution.Microsecond;

        public void Open(DeviceConfiguration configuration)
        {
        }

        public void Close() => Started = false;

        public void StartCapture() => Started = true;

        public void StopCapture() => Started = false;

        public void Capture() => Started = true;

        public GetPacketStatus GetNextPacket(out PacketCapture e)
        {
            e = default;
            return GetPacketStatus.NoRemainingPackets;
        }

        public void Dispose() => Close();

        public void SendPacket(ReadOnlySpan<byte> packet, ICaptureHeader header = null)
        {
            var frame = packet.ToArray();
            // Ethernet type 0x8892 (PROFINET) carries DCP: frame id, service id and type, Xid,
            // response delay, data length, then the blocks.
            if (frame.Length < 26 || frame[12] != 0x88 || frame[13] != 0x92)
            {
                return;
            }

            var destination = frame[0..6];
            var source = frame[6..12];
            var frameId = (frame[14] << 8) | frame[15];
            var serviceId = frame[16];
            var xid = frame[18..22];
            var dcpLength = (frame[24] << 8) | frame[25];
            var blocks = frame[26..(26 + dcpLength)];

            if (frameId == 0xFEFE && serviceId == 0x05)
            {
                foreach (var device in Devices)
                {
                    Receive(device.Identify(source, xid));
                }
            }
            else if (frameId == 0xFEFD && serviceId == 0x04)
            {
                foreach (var device in Devices.Where(d => d.MacAddress.GetAddressBytes().SequenceEqual(destination)))
                {
                    Receive(device.Set(source, xid, blocks));
                }
            }
        }

        private void Receive(byte[] frame)
        {
            if (Started)
            {
                OnPacketArrival?.Invoke(this, new PacketCapture(this, new Header(), frame));
            }
        }

        private class Header : ICaptureHeader
        {
            public PosixTimeval Timeval { get; } = new PosixTimeval(DateTime.UtcNow);
        }
    }

    /// <summary>
    /// A PROFINET device as DCP sees it.
    /// </summary>
    public class DcpStandInDevice
    {
        public PhysicalAddress MacAddress { get; set; }
        public ushort VendorId { get; set; }
        public ushort DeviceId { get; set; }
        public IPAddress IpAddress { get; set; } = IPAddress.Any;
        public IPAddress SubnetMask { get; set; } = IPAddress.Any;
        public IPAddress Gateway { get; set; } = IPAddress.Any;

        internal byte[] Identify(byte[] requester, byte[] xid)
        {
            var blocks = new List<byte>();
            // Each response block: option, suboption, length, block info (0), data.
            AddBlock(blocks, 0x02, 0x03, [0, 0, (byte)(VendorId >> 8), (byte)VendorId, (byte)(DeviceId >> 8), (byte)DeviceId]);
            AddBlock(blocks, 0x01, 0x02, [0, 1, .. IpAddress.GetAddressBytes(), .. SubnetMask.GetAddressBytes(), .. Gateway.GetAddressBytes()]);
            return Frame(requester, 0xFEFF, 0x05, xid, blocks);
        }

        internal byte[] Set(byte[] requester, byte[] xid, byte[] requestBlocks)
        {
            var blocks = new List<byte>();
            var position = 0;
            while (position + 4 <= requestBlocks.Length)
            {
                var option = requestBlocks[position];
                var suboption = requestBlocks[position + 1];
                var length = (requestBlocks[position + 2] << 8) | requestBlocks[position + 3];
                var data = requestBlocks[(position + 4)..(position + 4 + length)];
                byte error = 0x01; // option not supported

                // IP parameter: block qualifier, IP address, subnet mask, gateway.
                if (option == 0x01 && suboption == 0x02 && length == 14)
                {
                    IpAddress = new IPAddress(data[2..6]);
                    SubnetMask = new IPAddress(data[6..10]);
                    Gateway = new IPAddress(data[10..14]);
                    error = 0x00;
                }

                AddBlock(blocks, 0x05, 0x04, [option, suboption, error]);
                position += 4 + length + length % 2;
            }

            return Frame(requester, 0xFEFD, 0x04, xid, blocks);
        }

        private static void AddBlock(List<byte> blocks, byte option, byte suboption, byte[] data)
        {
            blocks.AddRange([option, suboption, (byte)(data.Length >> 8), (byte)data.Length, .. data]);
            if (data.Length % 2 == 1)
            {
                blocks.Add(0);
            }
        }

        private byte[] Frame(byte[] destination, ushort frameId, byte serviceId, byte[] xid, List<byte> blocks)
        {
            return [.. destination, .. MacAddress.GetAddressBytes(), 0x88, 0x92,
                (byte)(frameId >> 8), (byte)frameId, serviceId, 0x01, .. xid, 0, 0,
                (byte)(blocks.Count >> 8), (byte)blocks.Count, .. blocks];
        }
    }
}
