/*
 * Wraps a state parameter for the display warning switch and supplies a builder that registers its
 * two states, so raw values of the shared variable map onto the States enum.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

    /// <summary>
    /// Two-state parameter that switches the display warnings on or off.
    /// </summary>
    public class DisplayWarningsEnableParameter :
        StateParameterDecoratorBase,
        IDisplayWarningsEnableParameter
    {
        public DisplayWarningsEnableParameter(StateParameter parameter) :
            base(parameter)
        {

        }

        /// <summary>
        /// GetBuilder casts each member to long and registers that number as its raw value, so
        /// Enable is written and read as 1 and Disable as 0; renumbering these changes what the
        /// device field holds.
        /// </summary>
        public enum States
        {
            Disable = 0,
            Enable = 1,
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 1 of V_Display_Warning_Indication. The limits sit at sub-indices 2 and 3
            // of the same variable.
            return new StateParameterBuilder<DisplayWarningsEnableParameter>()
                    .WithVariableId("V_Display_Warning_Indication")
                    .WithSubIndex(1)
                    .WithTitle("Warnings enable")
                    .WithState((long)States.Disable, States.Disable)
                    .WithState((long)States.Enable, States.Enable);
        }
    }
}
