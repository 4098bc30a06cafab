/*
 * Wraps a long-valued device parameter and names its pin-function states, so that derived output
 * parameters such as Output1PinFunctionExParameter can map raw values onto them in their builders;
 * the two helper methods call the inherited IsStateActive with a fixed state.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc
{
    /// <summary>
    /// Long-valued pin function of an output; only the two switching functions get helper checks
    /// here, the others are tested with IsStateActive directly.
    /// </summary>
    public class OutputPinFunctionParameterBase : LongParameterDecoratorBase, IOutputPinFunctionParameter
    {
        /// <summary>
        /// Raw device values reach these members only through each builder's DeviceState list, not
        /// through enum ordinals: in Output1PinFunctionExParameter raw 2 maps to
        /// SwitchingOutputFlowUnstable, whose ordinal is 6.
        /// </summary>
        public enum States
        {
            [Description("Temperature [Switching]")] SwitchingOutputTemperature,
            [Description("Flow [Switching]")] SwitchingOutputFlow,
            [Description("Temperature [Analog]")] AnalogOutputTemperature,
            [Description("Flow [Analog]")] AnalogOutputFlow,
            [Description("Remote [Switching]")] SwitchingOutputRemote,
            [Description("Remote [Analog]")] AnalogOutputRemote,
            [Description("Flow unstable [Switching]")] SwitchingOutputFlowUnstable,
            /// <summary>
            /// The members from here on carry no Description attribute.
            /// </summary>
            Temperature,
            TemperatureSwitching,
            TemperatureLinear,
            Flow,
            FlowSwitching,
            FlowLinear,
            RemoteControl,
            RemoteRelatedSwitching
        }

        public OutputPinFunctionParameterBase(LongParameter parameter) : base(parameter)
        {
        }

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
