using System.Collections.Generic;
using System.Threading;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Xunit;

namespace Ralrarex.Tests.SensorPlugin
{
    /// <summary>
    /// A state signal of the device model finds its base signal among the device's IODD signals
    /// and reports the process data the device sends.
    /// </summary>
    public class SignalTests
    {
        [Fact]
        public void A_state_signal_reports_the_switching_bit_of_the_process_data_the_device_sends()
        {
            using var device = new TestDevice();
            using var signal = new StateSignal("Switch", "PD_In_SubIndex2", 20);
            var states = new List<int>();
            signal.Signaled += (s, e) => { lock (states) states.Add(e.Value); };
            var baseSignalChanged = false;
            signal.BaseSignalChanged += (s, e) => baseSignalChanged = true;

            signal.AssignDevice(device);
            device.MasterPort.SendProcessDataIn(new byte[] { 0xFF, 0x38, 0x01 });
            for (var i = 0; i < 100 && states.Count == 0; i++) Thread.Sleep(20);
            device.MasterPort.SendProcessDataIn(new byte[] { 0x01, 0x2C, 0x00 });
            for (var i = 0; i < 100 && states.Count < 2; i++) Thread.Sleep(20);

            Assert.True(baseSignalChanged);
            lock (states) Assert.Equal(new[] { 1, 0 }, states);
        }

        [Fact]
        public void A_numeric_signal_from_the_plugin_builder_reports_the_distance_scaled_by_factor_then_offset()
        {
            using var device = new TestDevice();
            var builder = (INumericSignalBuilder)new NumericSignalBuilder<NumericSignal>().WithTitle("Distance").WithId("PD_In_SubIndex1").WithFactor(0.1);
            builder.Offset = 5;
            var signal = (INumericSignal)builder.Build(null);
            var values = new List<double>();
            signal.Signaled += (s, e) => { lock (values) values.Add(e.Value); };

            signal.AssignDevice(device);
            device.MasterPort.SendProcessDataIn(new byte[] { 0xFF, 0x38, 0x01 });
            for (var i = 0; i < 100 && values.Count == 0; i++) Thread.Sleep(20);

            lock (values) Assert.Equal(-15, values[0], 6);
        }
    }
}
