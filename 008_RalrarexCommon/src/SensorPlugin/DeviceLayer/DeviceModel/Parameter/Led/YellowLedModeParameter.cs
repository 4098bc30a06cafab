/*
 * Exposes the yellow LED mode at sub-index 12 of V_LedSettings, titled Yellow LED mode, through
 * IYellowLedModeParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led
{
    public class YellowLedModeParameter : LedModeParameterBase, IYellowLedModeParameter
    {
        public YellowLedModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike the other LED builders, this one adds a third state: raw 2 maps to Inverted,
            // next to raw 1 for On and raw 0 for Off.
            return new StateParameterBuilder<YellowLedModeParameter>()
                .WithVariableId("V_LedSettings")
                .WithSubIndex(12)
                .WithTitle("Yellow LED mode")
                .WithState(new DeviceState(1, States.On))
                .WithState(new DeviceState(0, States.Off))
                .WithState(new DeviceState(2, States.Inverted));
        }
    }
}
