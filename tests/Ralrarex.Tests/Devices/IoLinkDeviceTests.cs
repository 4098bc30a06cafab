using System;
using System.Collections.Generic;
using IoLinkMaster.StandIn;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink.ProcessVariableSpecialisation;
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

        [Fact]
        public void Process_data_in_values_become_samples_of_the_unsigned_or_signed_variable()
        {
            var unsignedPv = new UnsignedIntegerProcessVariable("PDI_Distance");
            var signedPv = new IntegerProcessVariable("PDI_Temperature");
            var samples = new List<double>();
            new NumericPdiSampleSource(unsignedPv).SampleChanged += (s, e) => samples.Add(e.Sample.Y);
            new NumericPdiSampleSource(signedPv).SampleChanged += (s, e) => samples.Add(e.Sample.Y);

            unsignedPv.Value = 4000000000;
            signedPv.Value = -12;

            Assert.Equal(new[] { 4000000000d, -12d }, samples);
        }
    }
}
