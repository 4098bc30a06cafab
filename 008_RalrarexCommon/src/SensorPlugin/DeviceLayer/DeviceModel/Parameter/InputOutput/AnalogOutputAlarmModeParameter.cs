/*
 * Wraps a state parameter stored at sub-index 4 of the V_AnalogOutputSettings variable and exposes
 * it through IAnalogOutputAlarmModeParameter. GetBuilder says where the value lives and which raw
 * numbers map to which States member.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class AnalogOutputAlarmModeParameter : StateParameterDecoratorBase, IAnalogOutputAlarmModeParameter
    {
        public AnalogOutputAlarmModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Raw device values 1, 2 and 4 map to Minimum, Maximum and Freeze. The values are not
            // consecutive, so 3 is not among the registered states.
            return new StateParameterBuilder<AnalogOutputAlarmModeParameter>()
                .WithVariableId("V_AnalogOutputSettings")
                .WithSubIndex(4)
                .WithState(new DeviceState(1, States.Minimum))
                .WithState(new DeviceState(2, States.Maximum))
                .WithState(new DeviceState(4, States.Freeze));
        }

        public enum States
        {
            Minimum,

            Maximum,

            Freeze,

            /// <summary>
            /// OutputHigh through OutputFrozen carry Description texts for display, but GetBuilder
            /// gives them no raw value.
            /// </summary>
            [Description("High")]
            OutputHigh,

            [Description("Low")]
            OutputLow,

            [Description("Floating")]
            OutputFloating,

            [Description("Frozen")]
            OutputFrozen
        }
    }
}
