using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The speed step setting of a linear encoder (object 6005h sub-index 2 of CiA 406), kept in
/// micrometres per second and shown in millimetres per second.
/// </summary>
public class SpeedResolutionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISpeedResolutionParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SpeedResolutionParameter>()
            .WithVariableId("6005_02_Speed step setting")
            .WithTitle("Speed resolution")
            .WithFactor(0.001)
            .WithUnit(Unit.Millimeter)
            .WithNumberFormat(NumberFormat.DynamicThreeDecimal);
    }
}
