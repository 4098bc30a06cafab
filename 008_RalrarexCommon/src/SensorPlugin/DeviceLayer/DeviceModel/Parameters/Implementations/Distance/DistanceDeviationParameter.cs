using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;

/// <summary>
/// The distance jump the disruption filter tolerates, beside its time at sub-index 2. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class DistanceDeviationParameter : LongParameterDecoratorBase, IDistanceDeviationParameter
{
    public DistanceDeviationParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DistanceDeviationParameter>
        {
            Id = "V_PV_DisruptionFilter",
            SubIndex = 3,
            Title = "Distance deviation"
        };
    }
}
