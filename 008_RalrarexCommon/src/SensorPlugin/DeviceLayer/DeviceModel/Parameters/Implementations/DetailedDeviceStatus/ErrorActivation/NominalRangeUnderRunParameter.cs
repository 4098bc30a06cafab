using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;

/// <summary>
/// Whether the device reports this error: flag 10 of the error activations (V_ParamErrorActivation),
/// in the order the diagnosis group lists them.
/// </summary>
public class NominalRangeUnderRunParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), INominalRangeUnderRunParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BoolParameterBuilder<NominalRangeUnderRunParameter>
        {
            Id = "V_ParamErrorActivation", SubIndex = 10, Title = "Nominal range under-run"
        };
    }
}
