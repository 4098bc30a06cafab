/*
 * Decorates a state parameter that chooses what an output pin delivers. It adds two shortcut
 * checks for the switching modes that watch temperature or flow. No builder is defined here, so
 * the mapping from device codes to these states is left to other code.
 */
using System.ComponentModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class OutputPinFunctionParameterBase : StateParameterDecoratorBase, IOutputPinFunctionParameter
    {
        /// <summary>
        /// The Description attributes give the display labels. The members carry the implicit
        /// values 0 to 5 in declaration order.
        /// </summary>
        public enum States
        {
            [Description("Temperature [Switching]")] SwitchingOutputTemperature,
            [Description("Flow [Switching]")] SwitchingOutputFlow,
            [Description("Temperature [Analog]")] AnalogOutputTemperature,
            [Description("Flow [Analog]")] AnalogOutputFlow,
            [Description("Remote [Switching]")] SwitchingOutputRemote,
            [Description("Remote [Analog]")] AnalogOutputRemote
        }
        
        public OutputPinFunctionParameterBase(StateParameter parameter) : base(parameter)
        {
        }
        
        /// <summary>
        /// Delegates to the base IsStateActive with the enum member. Only the temperature and flow
        /// switching states have such shortcuts.
        /// </summary>
        public bool IsSwitchingTemperatureActive()
        {
            return IsStateActive(States.SwitchingOutputTemperature);
        }

        public bool IsSwitchingFlowActive()
        {
            return IsStateActive(States.SwitchingOutputFlow);
        }
    }
}
