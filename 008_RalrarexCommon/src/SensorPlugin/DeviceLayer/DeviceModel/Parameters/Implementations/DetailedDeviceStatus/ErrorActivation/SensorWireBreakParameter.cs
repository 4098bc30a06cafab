using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;

/// <summary>
/// Whether the device reports this error: flag 8 of the error activations (V_ParamErrorActivation),
/// in the order the diagnosis group lists them.
/// </summary>
public class SensorWireBreakParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), ISensorWireBreakParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BoolParameterBuilder<SensorWireBreakParameter>
        {
            Id = "V_ParamErrorActivation", SubIndex = 8, Title = "Sensor wire break"
        };
    }
}
