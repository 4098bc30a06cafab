/*
 * Exposes the maximum device temperature as a long parameter under its own interface, read from
 * variable "2A40_03_Max" at sub-index 0. It sits beside the current (01) and minimum (02) entries
 * of the same 2A40 group and shares their Celsius unit, 1000 ms refresh and one-decimal format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters
{
    public class DeviceTemperatureMaxParameter : LongParameterDecoratorBase, IDeviceTemperatureMaxParameter
    {
        public DeviceTemperatureMaxParameter(LongParameter parameter)
            : base(parameter)
        {

        }
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<DeviceTemperatureMaxParameter>()
            .WithVariableId("2A40_03_Max")
            .WithSubIndex(0)
            .WithTitle("Max.")
            .WithUnit(Common.Utils.Unit.Celsius)
            .WithUpdateIntervalMs(1000)
            .WithNumberFormat(Common.Utils.NumberFormat.OneDecimal);
        }
    }
}
