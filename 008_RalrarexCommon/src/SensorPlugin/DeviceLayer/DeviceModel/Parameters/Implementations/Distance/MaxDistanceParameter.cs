using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;

/// <summary>
/// The far end of the measuring range, in raw millimetres. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class MaxDistanceParameter : LongParameterDecoratorBase, IMaxDistanceParameter
{
    public MaxDistanceParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<MaxDistanceParameter>
        {
            Id = "V_MeasuringRange",
            SubIndex = 2,
            Title = "Max. distance"
        };
    }
}
