using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// Value 2 of an encoder's electronic gear, its denominator: the revolutions of the shaft (sub-index 3 of the gear
/// object the device model's gear addition names).
/// </summary>
public class ElectronicGearValue2Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ElectronicGearValue2Parameter>()
            .WithSubIndex(3)
            .WithTitle("Gear value 2");
    }
}
