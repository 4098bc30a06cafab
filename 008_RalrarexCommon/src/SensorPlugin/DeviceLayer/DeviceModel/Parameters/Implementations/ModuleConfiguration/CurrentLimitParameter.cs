using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ModuleConfiguration;

/// <summary>
/// Whether an IO module (a hub) limits the current of its L+ supply, switched in its general
/// settings (V_CurrentLimit; no part names its variable, so the id is this build's, after the
/// parameter's name).
/// </summary>
public class CurrentLimitParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), ICurrentLimitParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BoolParameterBuilder<CurrentLimitParameter>
        {
            Id = "V_CurrentLimit", Title = "Current limit"
        };
    }
}
