using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;

/// <summary>
/// Whether the device reports this error: flag 4 of the error activations (V_ParamErrorActivation),
/// in the order the diagnosis group lists them.
/// </summary>
public class PrimarySupplyVoltageUnderRunParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), IPrimarySupplyVoltageUnderRunParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BoolParameterBuilder<PrimarySupplyVoltageUnderRunParameter>
        {
            Id = "V_ParamErrorActivation", SubIndex = 4, Title = "Primary supply voltage under-run"
        };
    }
}
