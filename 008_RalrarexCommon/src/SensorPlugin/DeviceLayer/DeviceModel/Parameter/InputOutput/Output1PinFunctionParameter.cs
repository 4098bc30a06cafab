/*
 * Selects which of two switching roles output 1's pin takes. It reuses the pin function enum from
 * OutputPinFunctionParameterBase and wraps an existing LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1
{
    public class Output1PinFunctionParameter : OutputPinFunctionParameterBase, IOutput1PinFunctionParameter
    {
        public Output1PinFunctionParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 64 of V_A1_PinFunction, titled Pin function. Device number 0 pairs with
        /// SwitchingOutputTemperature and 1 with SwitchingOutputFlow, so a raw 1 reads as the flow
        /// role and a raw 0 as the temperature role.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Output1PinFunctionParameter>()
                                                                   .WithVariableId("V_A1_PinFunction")
                                                                   .WithTitle("Pin function")
                                                                   .WithSubIndex(64)
                                                                   .WithState(new DeviceState(0, States.SwitchingOutputTemperature))
                                                                   .WithState(new DeviceState(1, States.SwitchingOutputFlow));
    }
}
