/*
 * Exposes the SSC4 minimum pulse duration, read from sub-index 32 of "V_SSC_MinPulseDuration". It
 * derives from SscPulseDurationParameterBase, which is imported from the Parameter.Ssc.TimeFilter
 * namespace.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.PulseDuration
{
    public class Ssc4PulseDurationParameter : SscPulseDurationParameterBase, ISsc4PulseDurationParameter
    {
        public Ssc4PulseDurationParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// WithUnit(Utils.Unit.Millisecond) tags the value as milliseconds. No states are mapped,
        /// so the value stays numeric rather than being read as named states.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc4PulseDurationParameter>()
                .WithVariableId("V_SSC_MinPulseDuration")
                .WithSubIndex(32)
                .WithTitle("Min. pulse duration")
                .WithUnit(Utils.Unit.Millisecond);
        }
    }
}
