/*
 * Binds the normal-or-inverted logic setting of digital output 1 to sub-index 3 of
 * V_InputOutputSettings, using the logic enum from DigitalOutputLogicParameterBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1
{
    public class DigitalOutput1LogicParameter : DigitalOutputLogicParameterBase, IDigitalOutput1LogicParameter
    {
        public DigitalOutput1LogicParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Device number 1 maps to Normal and 2 to Inverted, each one above its enum value.
        /// Out1NotOut0 and Out0NotOut1 are not registered here. Output 2's builder uses the
        /// opposite pairing.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<DigitalOutput1LogicParameter>()
                                                                   .WithVariableId("V_InputOutputSettings")
                                                                   .WithSubIndex(3)
                                                                   .WithState(new DeviceState(1, States.Normal))
                                                                   .WithState(new DeviceState(2, States.Inverted));
    }
}
