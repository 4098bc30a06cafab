/*
 * Exposes the green LED mode at sub-index 2 of V_LedSettings through IGreenLedModeParameter, using
 * the On and Off members of the inherited LedModeParameterBase.States.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led
{
    public class GreenLedModeParameter : LedModeParameterBase, IGreenLedModeParameter
    {
        public GreenLedModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The blue and red builders append to builder.States. This one passes the same On/Off
            // list through WithOverwritingStates instead, in a single fluent chain.
            return new StateParameterBuilder<GreenLedModeParameter>()
                .WithVariableId("V_LedSettings")
                .WithSubIndex(2)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(1, States.On),
                    new DeviceState(0, States.Off)
                });
        }
    }
}
