/*
 * Binds the source of digital output 1 to sub-index 2 of V_InputOutputSettings. The source enum
 * and the Is...Active checks come from DigitalOutputSourceParameterBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1
{
    public class DigitalOutput1SourceParameter : DigitalOutputSourceParameterBase, IDigitalOutput1SourceParameter
    {
        public DigitalOutput1SourceParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Adds only a title and no DeviceState pairs. The output 2 source builder, for the same
        /// variable, sets neither a title nor states.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<DigitalOutput1SourceParameter>()
                                                                   .WithVariableId("V_InputOutputSettings")
                                                                   .WithSubIndex(2)
                                                                   .WithTitle("Digital output source");
    }
}
