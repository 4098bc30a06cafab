/*
 * Defines the state parameter for the logic of switch output 1, which selects between high-active
 * and low-active. GetBuilder registers both enum members as the parameter's states.
 */
namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    using System.ComponentModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

    public class Ssc1LogicParameter :
        StateParameterDecoratorBase,
        ISsc1LogicParameter
    {
        public Ssc1LogicParameter(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The numeric values also serve as raw values through the (long) casts in GetBuilder. For
        /// example, 0 pairs with HighActive and 1 with LowActive.
        /// </summary>
        public enum States
        {
            [Description("High-active")]
            HighActive = 0,
            [Description("Low-active")]
            LowActive = 1,
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Addresses sub-index 1 of the switch-1 logic variable. The Ssc2 parameter uses the
            // same sub-index and title with a different variable ID.
            return new StateParameterBuilder<Ssc1LogicParameter>()
                    .WithVariableId("V_Switch1_Output_Logic")
                    .WithSubIndex(1)
                    .WithTitle("Switch output logic")
                    .WithState((long)States.HighActive, States.HighActive)
                    .WithState((long)States.LowActive, States.LowActive);
        }
    }
}
