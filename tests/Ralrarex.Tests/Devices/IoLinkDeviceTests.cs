/*
 * Checks that numeric process-data-in sample sources turn each new value of their variable into a
 * sample. It covers an unsigned value beyond the range of a signed 32-bit integer and a negative
 * signed value.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink.ProcessVariableSpecialisation;
using Xunit;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// Samples of the process data in variables of an IO-Link device.
    /// </summary>
    public class IoLinkDeviceTests
    {
        [Fact]
        public void Process_data_in_values_become_samples_of_the_unsigned_or_signed_variable()
        {
            var unsignedPv = new UnsignedIntegerProcessVariable("PDI_Distance");
            var signedPv = new IntegerProcessVariable("PDI_Temperature");
            var samples = new List<double>();
            new NumericPdiSampleSource(unsignedPv).SampleChanged += (s, e) => samples.Add(e.Sample.Y);
            new NumericPdiSampleSource(signedPv).SampleChanged += (s, e) => samples.Add(e.Sample.Y);

            // 4000000000 exceeds int.MaxValue, so a sample of exactly this value shows the
            // unsigned value is not read as signed.
            unsignedPv.Value = 4000000000;
            signedPv.Value = -12;

            Assert.Equal(new[] { 4000000000d, -12d }, samples);
        }
    }
}
