using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;

/// <summary>
/// Whether the device reports this error: flag 9 of the error activations (V_ParamErrorActivation),
/// in the order the diagnosis group lists them.
/// </summary>
public class SensorSupplyCurrentOverRunParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), ISensorSupplyCurrentOverRunParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BoolParameterBuilder<SensorSupplyCurrentOverRunParameter>
        {
            Id = "V_ParamErrorActivation", SubIndex = 9, Title = "Sensor supply current over-run"
        };
    }
}
