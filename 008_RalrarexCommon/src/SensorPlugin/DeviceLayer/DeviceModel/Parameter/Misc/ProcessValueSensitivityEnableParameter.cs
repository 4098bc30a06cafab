/*
 * State parameter for the enable switch at sub-index 1 of "V_TaringSettings". It maps raw device
 * values onto the nested States enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class ProcessValueSensitivityEnableParameter : StateParameterDecoratorBase, IProcessValueSensitivityEnableParameter
    {
        public ProcessValueSensitivityEnableParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Raw value 1 becomes Enabled and raw value 0 becomes Disabled. The third DeviceState
            // argument is null for both.
            return new StateParameterBuilder<ProcessValueSensitivityEnableParameter>()
                .WithVariableId("V_TaringSettings")
                        .WithSubIndex(1)
                        .WithTitle("Enable")
                        .WithState(new DeviceState(1, States.Enabled, null))
                        .WithState(new DeviceState(0, States.Disabled, null));
        }

        /// <summary>
        /// The member values equal the raw values paired with them in GetBuilder: 0 for Disabled
        /// and 1 for Enabled.
        /// </summary>
        public enum States
        {
            Disabled = 0,
            Enabled = 1
        }
    }
}
