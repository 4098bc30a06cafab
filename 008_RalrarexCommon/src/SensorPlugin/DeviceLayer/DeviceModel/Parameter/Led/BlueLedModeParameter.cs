/*
 * Exposes the blue LED mode as a state parameter at sub-index 32 of V_LedSettings through
 * IBlueLedModeParameter. Its states come from the enum inherited from LedModeParameterBase.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led
{
    public class BlueLedModeParameter : LedModeParameterBase, IBlueLedModeParameter
    {
        public BlueLedModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The object initializer sets only the address. The states are added afterwards on the
            // builder's States list.
            var builder = new StateParameterBuilder<BlueLedModeParameter>
            {
                Id = "V_LedSettings",
                SubIndex = 32
            };
            // States here resolves to LedModeParameterBase.States, because this class declares no
            // enum of its own. Raw 1 maps to On and raw 0 to Off.
            builder.States.AddRange(new List<DeviceState>
            {
                new DeviceState(1, States.On),
                new DeviceState(0, States.Off)
            });
            return builder;
        }
    }
}
