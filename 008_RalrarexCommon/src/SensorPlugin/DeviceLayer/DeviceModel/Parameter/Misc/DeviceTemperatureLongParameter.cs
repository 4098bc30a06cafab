/*
 * Exposes the device temperature in degrees Celsius as a long parameter. GetBuilder configures a
 * fluent long builder for V_DeviceTemperature at sub-index 1, and the constructor wraps the built
 * long parameter in the decorator base.
 */
using System.Diagnostics.CodeAnalysis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class DeviceTemperatureLongParameter : LongParameterDecoratorBase , IDeviceTemperatureLongParameter
    {

        public DeviceTemperatureLongParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The value is read as a whole number, unlike the float CPU temperature. It refreshes
            // every 1000 ms, twice as often as the 2000 ms readings.
            var builder =
                new LongParameterBuilder<DeviceTemperatureLongParameter>()
                    .WithVariableId("V_DeviceTemperature")
                    .WithSubIndex(1)
                    .WithTitle("Device temperature")
                    .WithUnit(Unit.Celsius)
                    .WithUpdateIntervalMs(1000);
            return builder;
        }
    }
}
