using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;

/// <summary>
/// Whether the device reports this error: flag 1 of the error activations (V_ParamErrorActivation),
/// in the order the diagnosis group lists them.
/// </summary>
public class LowerLimitUnderRunParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), ILowerLimitUnderRunParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BoolParameterBuilder<LowerLimitUnderRunParameter>
        {
            Id = "V_ParamErrorActivation", SubIndex = 1, Title = "Lower limit under-run"
        };
    }
}
