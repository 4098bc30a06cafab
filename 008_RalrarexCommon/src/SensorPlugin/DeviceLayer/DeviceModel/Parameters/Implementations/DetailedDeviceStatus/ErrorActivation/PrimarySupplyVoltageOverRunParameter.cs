using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;

/// <summary>
/// Whether the device reports this error: flag 5 of the error activations (V_ParamErrorActivation),
/// in the order the diagnosis group lists them.
/// </summary>
public class PrimarySupplyVoltageOverRunParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), IPrimarySupplyVoltageOverRunParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BoolParameterBuilder<PrimarySupplyVoltageOverRunParameter>
        {
            Id = "V_ParamErrorActivation", SubIndex = 5, Title = "Primary supply voltage over-run"
        };
    }
}
