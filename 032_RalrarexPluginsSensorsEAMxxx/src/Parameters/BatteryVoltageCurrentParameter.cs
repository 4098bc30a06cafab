using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters
{
    /// <summary>
    /// Wraps a long parameter so the host can reach the present battery voltage through its own
    /// interface.
    /// </summary>
    public class BatteryVoltageCurrentParameter : LongParameterDecoratorBase, IBatteryVoltageCurrentParameter
    {
        public BatteryVoltageCurrentParameter(LongParameter parameter)
            : base(parameter)
        {

        }
        public static IDeviceParameterBuilder GetBuilder()
        {
            // The device value is an integer that the factor scales by 0.001, so a reading of 1500
            // is shown as 1.5 V, and it is refreshed every 1000 ms.
            return new LongParameterBuilder<BatteryVoltageCurrentParameter>()
            .WithVariableId("2A80_01_Current")
            .WithSubIndex(0)
            .WithTitle("Current")
            .WithUnit(Common.Utils.Unit.Volt)
            .WithUpdateIntervalMs(1000)
            .WithFactor(0.001)
            .WithNumberFormat(Common.Utils.NumberFormat.SixDecimal);
        }
    }
}
