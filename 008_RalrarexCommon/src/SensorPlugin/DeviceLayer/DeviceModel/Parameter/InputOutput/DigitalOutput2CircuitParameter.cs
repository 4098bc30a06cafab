/*
 * Binds the circuit type of digital output 2 to sub-index 11 of V_InputOutputSettings, the same
 * variable that holds output 1's circuit at sub-index 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2
{
    public class DigitalOutput2CircuitParameter : DigitalOutputCircuitParameterBase, IDigitalOutput2CircuitParameter
    {
        public DigitalOutput2CircuitParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Registers the same single pairing as output 1: device number 1 with PushPull, whose enum
        /// value is 0. No other circuit member is registered, so other raw values have no pairing
        /// from this builder.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<DigitalOutput2CircuitParameter>()
                                                                   .WithVariableId("V_InputOutputSettings")
                                                                   .WithSubIndex(11)
                                                                   .WithState(new DeviceState(1, States.PushPull));
    }
}
