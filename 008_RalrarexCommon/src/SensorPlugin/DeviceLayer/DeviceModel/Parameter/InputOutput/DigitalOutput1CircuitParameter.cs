/*
 * Binds the circuit type of digital output 1 to sub-index 1 of V_InputOutputSettings, reusing the
 * circuit enum from DigitalOutputCircuitParameterBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1
{
    public class DigitalOutput1CircuitParameter : DigitalOutputCircuitParameterBase, IDigitalOutput1CircuitParameter
    {
        public DigitalOutput1CircuitParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Only one state is registered: device number 1 paired with PushPull, whose enum value is
        /// 0. The other circuit members get no pairing from this builder.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<DigitalOutput1CircuitParameter>()
                                                                   .WithVariableId("V_InputOutputSettings")
                                                                   .WithSubIndex(1)
                                                                   .WithState(new DeviceState(1, States.PushPull));
    }
}
