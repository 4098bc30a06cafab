/*
 * Exposes the red LED mode at sub-index 22 of V_LedSettings through IRedLedModeParameter. It maps
 * raw values to the inherited LedModeParameterBase.States.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led
{
    public class RedLedModeParameter : LedModeParameterBase, IRedLedModeParameter
    {
        public RedLedModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This builder is the same as the blue one apart from the sub-index, 22 instead of 32.
            // Both also share the V_LedSettings variable with the green and yellow builders.
            var builder = new StateParameterBuilder<RedLedModeParameter>
            {
                Id = "V_LedSettings",
                SubIndex = 22
            };
            // AddRange appends raw 1 as On and raw 0 as Off. Other members of the shared enum,
            // such as Inverted, get no raw value here.
            builder.States.AddRange(new List<DeviceState>
            {
                new DeviceState(1, States.On),
                new DeviceState(0, States.Off)
            });
            return builder;
        }
    }
}
