using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;

/// <summary>
/// The actual power supply voltage as a long, shown as the float <c>ActualPowerSupplyVoltageParameter</c>
/// is; the device model names its variable and factor (plugin 027: <c>V_PowerSupplyValueUS</c>, 0.1).
/// </summary>
public class ActualPowerSupplyVoltageLongParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IActualPowerSupplyVoltageLongParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ActualPowerSupplyVoltageLongParameter>()
            .WithTitle("Power supply voltage")
            .WithUnit(Unit.Volt)
            .WithNumberFormat(NumberFormat.OneDecimal)
            .WithUpdateIntervalMs(2000);
    }
}
