using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.Utils;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Xunit;

namespace Ralrarex.Tests.SensorPlugin
{
    /// <summary>
    /// Parameters built the way the plugins build them, assigned to a device and synced by the
    /// program's sync engine.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class ParameterTests
    {
        /// <summary>
        /// Builds with no container and casts to the requested interface. The sync engine is set
        /// before the device is assigned, the same order the gain test follows by hand.
        /// </summary>
        private static T Assign<T>(IDeviceParameterBuilder builder, SensorOnStandIn setup) where T : IDeviceParameter
        {
            var parameter = (T)builder.Build(null);
            parameter.SetSyncEngine(setup.SyncEngine);
            parameter.AssignDevice(setup.Sensor);
            return parameter;
        }

        [Fact]
        public void A_scaled_value_is_limited_unscaled_by_factor_and_offset_written_to_the_device_and_reported()
        {
            using var setup = new SensorOnStandIn();
            var offset = Assign<IFloatParameter>(new FloatParameterBuilder<FloatParameter>().WithVariableId("V_Scale")
                .WithFactor(0.1).WithUnit(Unit.Millimeter).WithMinLimit(-5).WithMaxLimit(20), setup);
            offset.Offset = 2;
            var reported = new List<object>();
            offset.ValueChanged += (s, e) => reported.Add(e.Value);

            // 35 is clamped to the max limit 20. Subtracting offset 2 gives 18, and dividing by
            // factor 0.1 gives the raw 180 that ValueChanged reports first.
            offset.ScaledValue = 35;
            var high = setup.Device.ReadParameter(70, 0, 32);
            // In the same way, -10 is clamped to the min limit -5, and (-5 - 2) / 0.1 gives the
            // raw -70 asserted below.
            offset.ScaledValue = -10;

            Assert.Equal(new byte[] { 0x43, 0x34, 0, 0 }, high);
            Assert.Equal(new byte[] { 0xC2, 0x8C, 0, 0 }, setup.Device.ReadParameter(70, 0, 32));
            Assert.Equal((-70f, -5.0, Unit.Millimeter), (offset.Value, offset.ScaledValue, offset.Unit));
            Assert.Equal(new object[] { 180f, -70f }, reported);
        }

        [Fact]
        public void A_calculated_parameter_follows_its_source_on_the_device_and_writes_limited_values_back_through_it()
        {
            using var setup = new SensorOnStandIn();
            var source = Assign<IFloatParameter>(new FloatParameterBuilder<FloatParameter>().WithVariableId("V_Scale"), setup);
            var builder = new CalculatedFloatParameterBuilder<CalculatedFloatParameter>().WithMaxLimit(300);
            // Not passed through Assign: this parameter reaches the device only through the source
            // added below.
            var percent = (CalculatedFloatParameter)builder.Build(null);
            percent.CalcScaledValueFunc = sources => ((IFloatParameter)sources.Single()).Value * 100;
            percent.WriteScaledValueAction = (sources, value) => ((IFloatParameter)sources.Single()).Value = (float)(value / 100);
            percent.AddSourceParameter(source);
            var reported = new List<object>();
            percent.ValueChanged += (s, e) => reported.Add(e.Value);

            setup.Device.WriteParameter(70, 0, new byte[] { 0x3F, 0xC0, 0, 0 });
            // Writing the device directly changes nothing until ForceUpdate re-reads the source.
            // The first report, 150, is the source's value 1.5 times 100.
            source.ForceUpdate();
            // 450 is clamped to the max limit 300 before WriteScaledValueAction divides it by 100.
            // The source, and through it the device, gets 3, and the percent reports 300.
            percent.ScaledValue = 450;

            Assert.Equal(new byte[] { 0x40, 0x40, 0, 0 }, setup.Device.ReadParameter(70, 0, 32));
            Assert.Equal(new object[] { 150f, 300f }, reported);
        }

        [Fact]
        public void A_bit_field_reads_its_bits_from_the_device_and_writes_a_set_or_cleared_bit_back_keeping_the_others()
        {
            using var setup = new SensorOnStandIn();
            var builder = (IBitFieldParameterBuilder)new BitFieldParameterBuilder<BitFieldParameter>().WithVariableId("V_Outputs");
            builder.AddOrReplaceBitDescription(0, "Out 1");
            builder.AddOrReplaceBitDescription(2, "Out 3");
            // Describing bit 0 again is expected to keep only the text Alarm and to put bit 0
            // after bit 2 in DescribedBitIndices.
            builder.AddOrReplaceBitDescription(0, "Alarm");
            var bits = Assign<IBitFieldParameter>(builder, setup);
            // The device refused the first read, before it held the bits.
            setup.Device.WriteParameter(71, 0, new byte[] { 0b0000_0101 });
            bits.UpdateIfErrorOrUnread();
            var read = (bits.GetStateForBitIndex(0), bits.GetStateForBitIndex(1), bits.GetStateForBitIndex(2));

            // Each call writes the whole byte back. Setting bit 1 and then clearing bit 0 turns
            // 0b0000_0101 into 0b0000_0110 and keeps bit 2.
            bits.SetStateForBitIndex(1, true);
            bits.SetStateForBitIndex(0, false);

            Assert.Equal((true, false, true), read);
            Assert.Equal(new[] { 2, 0 }, bits.DescribedBitIndices);
            Assert.Equal("Alarm", bits.GetDescriptionForBitIndex(0));
            Assert.Equal(new byte[] { 0b0000_0110 }, setup.Device.ReadParameter(71, 0, 8));
        }

        [Fact]
        public void A_float_parameter_with_an_offset_keeps_the_raw_range_of_its_description()
        {
            // V_Gain, writable here, takes 0.5 to 2.5.
            var iodd = System.IO.File.ReadAllText(SensorOnStandIn.IoddFile()).Replace("deviceId=\"70001\"", "deviceId=\"70066\"")
                .Replace("id=\"V_Gain\" index=\"66\" accessRights=\"ro\"", "id=\"V_Gain\" index=\"66\" accessRights=\"rw\"");
            using var setup = new SensorOnStandIn(iodd, "TestDeviceGain", 888, 70066);
            var gain = (IFloatParameter)new FloatParameterBuilder<FloatParameter>().WithVariableId("V_Gain").Build(null);
            // With offset 1, the raw value 2.5 scales to 3.5. The write is still expected on the
            // device, so the description's raw range of 0.5 to 2.5 is not shifted by the offset.
            gain.Offset = 1;
            gain.SetSyncEngine(setup.SyncEngine);
            gain.AssignDevice(setup.Sensor);

            gain.Value = 2.5f;

            Assert.Equal(new byte[] { 0x40, 0x20, 0, 0 }, setup.Device.ReadParameter(66, 0, 32));
        }

        [Fact]
        public void The_ssc2_hysteresis_width_has_its_own_slot_in_the_variable_of_the_ssc1_width()
        {
            var ssc2 = Ssc2HysteresisWidthFloatParameter.GetBuilder();

            // The SSC2 width is expected to share the SSC1 width's variable id, at sub-index 11 of
            // it.
            Assert.Equal((Ssc1HysteresisWidthFloatParameter.GetBuilder().Id, 11), (ssc2.Id, ssc2.SubIndex));
        }
    }
}
