using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The position step setting of a linear encoder (object 6005h sub-index 1 of CiA 406), kept in
/// nanometres and shown in millimetres.
/// </summary>
public class PositionResolutionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IPositionResolutionParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PositionResolutionParameter>()
            .WithVariableId("6005_01_Position step setting")
            .WithTitle("Position resolution")
            .WithFactor(0.000001)
            .WithUnit(Unit.Millimeter)
            .WithNumberFormat(NumberFormat.DynamicFourDecimal);
    }
}
