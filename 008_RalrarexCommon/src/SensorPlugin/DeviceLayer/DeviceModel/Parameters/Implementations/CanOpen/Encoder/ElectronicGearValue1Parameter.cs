using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// Value 1 of an encoder's electronic gear, its numerator: the revolutions the position counts (sub-index 2 of the gear
/// object the device model's gear addition names).
/// </summary>
public class ElectronicGearValue1Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ElectronicGearValue1Parameter>()
            .WithSubIndex(2)
            .WithTitle("Gear value 1");
    }
}
