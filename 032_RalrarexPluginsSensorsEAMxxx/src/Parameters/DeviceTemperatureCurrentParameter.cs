/*
 * Exposes the present device temperature as a long parameter under its own interface, in degrees
 * Celsius, read from variable "2A40_01_Current" at sub-index 0 and refreshed every 1000 ms.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters
{
    public class DeviceTemperatureCurrentParameter : LongParameterDecoratorBase, IDeviceTemperatureCurrentParameter
    {
        public DeviceTemperatureCurrentParameter(LongParameter parameter)
            : base(parameter)
        {

        }
        public static IDeviceParameterBuilder GetBuilder()
        {
            // No factor is set here, unlike the battery voltage builder, so this builder applies
            // no scaling; OneDecimal only sets how the value is shown.
            return new LongParameterBuilder<DeviceTemperatureCurrentParameter>()
            .WithVariableId("2A40_01_Current")
            .WithSubIndex(0)
            .WithTitle("Current")
            .WithUnit(Common.Utils.Unit.Celsius)
            .WithUpdateIntervalMs(1000)
            .WithNumberFormat(Common.Utils.NumberFormat.OneDecimal);
        }
    }
}
