using System;
using System.Linq;
using System.Net;
using System.Threading;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Plugins.IoLinkMasters.SensControl;
using SensControl.StandIn;
using Xunit;

namespace Ralrarex.Tests.Plugins
{
    /// <summary>
    /// The SensControl protocol client over UDP against a device stand-in on 127.0.0.1:5010 (the
    /// port the transport sends to). One class, so the tests take the port one after another.
    /// </summary>
    public class SensControlProtocolTests : IDisposable
    {
        private readonly SensControlDevice _device = new SensControlDevice(new IPEndPoint(IPAddress.Loopback, 5010));
        /// <summary>
        /// Local port 0 lets the system pick a free port; only the remote port 5010 has to match
        /// the device.
        /// </summary>
        private readonly UdpTransport _transport = new UdpTransport("127.0.0.1", new IPEndPoint(IPAddress.Loopback, 0), 5010);
        private readonly Protocol _protocol;

        public SensControlProtocolTests()
        {
            _transport.Open();
            _protocol = new Protocol(_transport);
        }

        public void Dispose()
        {
            _transport.Close();
            _device.Dispose();
        }

        [Fact]
        public void Identification_and_the_direct_parameter_page_are_read_from_the_device()
        {
            // Each byte comes back as two upper-case hex digits, in order, which gives the
            // 16-character serial number the test expects.
            _device.SerialNumber = new byte[] { 0x00, 0x12, 0x34, 0x56, 0x78, 0x9A, 0xBC, 0xDE };
            (_device.ProductName, _device.VendorName, _device.HardwareVersion, _device.SoftwareVersion) = ("PX-7", "Lorsavo", "HW 2", "1.4.0");
            // Fills 32 bytes with 0xA0 plus their index, so byte 5 is 0xA5 and every value read
            // shows the position it came from.
            for (var i = 0; i < 32; i++)
                _device.DirectParameters[i] = (byte)(0xA0 + i);

            Assert.Equal("00123456789ABCDE", _protocol.ReadSerialNumber());
            Assert.Equal(("PX-7", "Lorsavo", "HW 2", "1.4.0"),
                (_protocol.ReadProductName(), _protocol.ReadVendorName(), _protocol.ReadHardwareVersion(), _protocol.ReadSoftwareVersion()));
            // Page 1 keeps 0 at its first and last place; index 1, sub-index 3 is parameter 18.
            Assert.Equal(new byte[] { 0 }.Concat(_device.DirectParameters.Skip(1).Take(14)).Append((byte)0), _protocol.ReadParameter(0, 0));
            Assert.Equal(new byte[] { 0xA0 + 18 }, _protocol.ReadParameter(1, 3));
        }

        [Fact]
        public void A_written_parameter_reads_back_and_a_refused_index_throws_its_IO_Link_error()
        {
            // The write is checked on the device side first, then read back through the protocol.
            _protocol.WriteParameter(0x1234, 2, new byte[] { 7, 8, 9 });
            Assert.Equal(new byte[] { 7, 8, 9 }, _device.GetIsduValue(0x1234, 2));
            Assert.Equal(new byte[] { 7, 8, 9 }, _protocol.ReadParameter(0x1234, 2));

            // Index 0x0999 was never written on the device, so the read raises the device's
            // refusal as an IoLinkException carrying error code 0x8011.
            var e = Assert.Throws<IoLinkException>(() => _protocol.ReadParameter(0x0999, 0));
            Assert.Equal(0x8011, e.ErrorCode);
        }

        [Fact]
        public void Process_data_out_is_written_and_operated_and_lost_requests_are_sent_again()
        {
            _protocol.SetProcessDataOut(new byte[] { 1, 2, 3, 4 });
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, _device.ProcessDataOut);

            // Even with three requests dropped, GetMode still returns a value, so the protocol
            // must send the request again until an answer arrives.
            _device.RequestsToLose = 3;
            Assert.Equal(152, _protocol.GetMode());
        }

        [Fact]
        public void A_transport_closed_and_opened_again_receives_the_answers()
        {
            // If reopening left the transport unable to receive, the request that follows would
            // get no answer.
            _transport.Close();
            _transport.Open();

            _protocol.SetProcessDataOut(new byte[] { 1, 2, 3, 4 });
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, _device.ProcessDataOut);
        }

        [Fact]
        public void Process_data_in_and_events_the_device_sends_are_kept()
        {
            // A request is made before the device sends anything on its own.
            _protocol.GetMode();
            _device.SendProcessDataIn(new byte[] { 0x11, 0x22 });
            _device.SendEvent(new byte[] { 0xE4, 0x8C, 0x20 });

            // The data the device sends on its own arrives asynchronously, so the test polls for
            // up to five seconds. The null checks cover the time before anything has been kept.
            Assert.True(SpinWait.SpinUntil(() => _protocol.GetProcessDataIn()?.SequenceEqual(new byte[] { 0x11, 0x22 }) == true, 5000));
            Assert.True(SpinWait.SpinUntil(() => _protocol.GetEvents()?.SequenceEqual(new byte[] { 0xE4, 0x8C, 0x20 }) == true, 5000));
        }
    }
}
