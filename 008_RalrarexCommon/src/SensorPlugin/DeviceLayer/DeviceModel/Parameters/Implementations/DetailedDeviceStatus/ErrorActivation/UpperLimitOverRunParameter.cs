using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;

/// <summary>
/// Whether the device reports this error: flag 2 of the error activations (V_ParamErrorActivation),
/// in the order the diagnosis group lists them.
/// </summary>
public class UpperLimitOverRunParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), IUpperLimitOverRunParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BoolParameterBuilder<UpperLimitOverRunParameter>
        {
            Id = "V_ParamErrorActivation", SubIndex = 2, Title = "Upper limit over-run"
        };
    }
}
