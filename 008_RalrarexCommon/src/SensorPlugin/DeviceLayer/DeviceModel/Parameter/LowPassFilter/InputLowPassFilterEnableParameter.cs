/*
 * Exposes the filter on/off flag at sub-index 1 of V_PV_FIRFilter, titled State, as a long
 * parameter with named states through IInputLowPassFilterEnableParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.LowPassFilter
{
    public class InputLowPassFilterEnableParameter : LongParameterDecoratorBase, IInputLowPassFilterEnableParameter
    {
        public InputLowPassFilterEnableParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This is a LongParameterBuilder, yet it still registers states. Raw 1 maps to Enabled
            // and raw 0 to Disabled, each the same as the member's implicit enum value.
            return new LongParameterBuilder<InputLowPassFilterEnableParameter>().WithVariableId("V_PV_FIRFilter")
                .WithSubIndex(1)
                .WithTitle("State")
                .WithState(new DeviceState(1, States.Enabled))
                .WithState(new DeviceState(0, States.Disabled));
        }

        /// <summary>
        /// Disabled is implicitly 0 and Enabled 1, which matches the raw values in GetBuilder.
        /// Inserting a member before them would change those numbers.
        /// </summary>
        public enum States
        {
            Disabled,

            Enabled,
        }
    }
}
