/*
 * Binds the logic setting of digital output 2 to sub-index 13 of V_InputOutputSettings, sharing
 * the variable with output 1's logic at sub-index 3.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2
{
    public class DigitalOutput2LogicParameter : DigitalOutputLogicParameterBase, IDigitalOutput2LogicParameter
    {
        public DigitalOutput2LogicParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The pairing runs the other way from output 1: device number 2 means Normal and 1 means
        /// Inverted. A raw value of 1 therefore reads as Normal on output 1 but Inverted on output
        /// 2.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<DigitalOutput2LogicParameter>()
                                                                   .WithVariableId("V_InputOutputSettings")
                                                                   .WithSubIndex(13)
                                                                   .WithState(new DeviceState(2, States.Normal))
                                                                   .WithState(new DeviceState(1, States.Inverted));
    }
}
