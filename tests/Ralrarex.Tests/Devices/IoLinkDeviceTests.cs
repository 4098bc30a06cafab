using System;
using IoLinkMaster.StandIn;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Xunit;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// An IO-Link device behind a master (the stand-in keeps what is written to it).
    /// </summary>
    public class IoLinkDeviceTests
    {
        [Fact]
        public void A_read_the_device_refuses_becomes_an_IO_Link_error_state_of_the_variable()
        {
            var port = new StandInMaster("M1", 4).Ports[0];
            port.WriteParameter(0x40, 1, new byte[] { 1, 2 });

            Assert.Equal(new byte[] { 1, 2 }, port.ReadParameter(0x40, 1, 2));
            var error = Assert.ThrowsAny<Exception>(() => port.ReadParameter(0x40, 2, 2));
            var state = ErrorVariableState.Create(error, VariableAction.Read, "V_Setpoint");

            Assert.Equal(VariableState.Error, state.Type);
            Assert.Equal("Failed to read variable V_Setpoint due to IO Link exception. Index not available (0x8011)", state.ErrorText);
        }
    }
}
