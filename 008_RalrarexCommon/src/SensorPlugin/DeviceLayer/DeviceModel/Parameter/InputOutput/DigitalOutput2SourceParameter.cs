/*
 * Binds the source of digital output 2 to sub-index 12 of V_InputOutputSettings, with the source
 * enum and state checks inherited from DigitalOutputSourceParameterBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2
{
    public class DigitalOutput2SourceParameter : DigitalOutputSourceParameterBase, IDigitalOutput2SourceParameter
    {
        public DigitalOutput2SourceParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sets only the variable and sub-index, with no title and no DeviceState pairs. Output 1's
        /// source builder adds a title.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<DigitalOutput2SourceParameter>()
                                                                   .WithVariableId("V_InputOutputSettings")
                                                                   .WithSubIndex(12);
    }
}
