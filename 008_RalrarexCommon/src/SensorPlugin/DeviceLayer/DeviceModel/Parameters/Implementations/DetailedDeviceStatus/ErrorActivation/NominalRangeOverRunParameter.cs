using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;

/// <summary>
/// Whether the device reports this error: flag 11 of the error activations (V_ParamErrorActivation),
/// in the order the diagnosis group lists them.
/// </summary>
public class NominalRangeOverRunParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), INominalRangeOverRunParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BoolParameterBuilder<NominalRangeOverRunParameter>
        {
            Id = "V_ParamErrorActivation", SubIndex = 11, Title = "Nominal range over-run"
        };
    }
}
