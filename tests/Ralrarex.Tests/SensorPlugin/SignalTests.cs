using System.Collections.Generic;
using System.Threading;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Xunit;

namespace Ralrarex.Tests.SensorPlugin
{
    /// <summary>
    /// A numeric signal of the device model finds its base signal among the device's IODD signals
    /// and reports the process data the device sends.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class SignalTests
    {
        [Fact]
        public void A_numeric_signal_from_the_plugin_builder_reports_the_distance_scaled_by_factor_then_offset()
        {
            using var setup = new SensorOnStandIn();
            var builder = (INumericSignalBuilder)new NumericSignalBuilder<NumericSignal>().WithTitle("Distance").WithId("PD_In_SubIndex1").WithFactor(0.1);
            // The expected -15 means a raw -200: -200 × 0.1 + 5, with the factor applied before
            // the offset.
            builder.Offset = 5;
            var signal = (INumericSignal)builder.Build(null);
            var values = new List<double>();
            signal.Signaled += (s, e) => { lock (values) values.Add(e.Value); };

            signal.AssignDevice(setup.Sensor);
            setup.Device.SendProcessDataIn(new byte[] { 0xFF, 0x38, 0x01 });
            // Signaled is raised away from the test thread, hence the lock. The loop waits up to
            // 100 × 20 ms for the first value.
            for (var i = 0; i < 100 && values.Count == 0; i++) Thread.Sleep(20);

            lock (values) Assert.Equal(-15, values[0], 6);
        }
    }
}
