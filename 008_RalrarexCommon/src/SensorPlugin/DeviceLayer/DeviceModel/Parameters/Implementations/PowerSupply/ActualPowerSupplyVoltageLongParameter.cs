using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;

/// <summary>
/// The actual power supply voltage held as a long in tenths of a volt (V_PowerSupplyValueUS, as
/// the multi-channel modules name it).
/// </summary>
public class ActualPowerSupplyVoltageLongParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IActualPowerSupplyVoltageLongParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ActualPowerSupplyVoltageLongParameter>
        {
            Id = "V_PowerSupplyValueUS", Factor = 0.1, Unit = Unit.Volt, Title = "Power supply voltage"
        };
    }
}
