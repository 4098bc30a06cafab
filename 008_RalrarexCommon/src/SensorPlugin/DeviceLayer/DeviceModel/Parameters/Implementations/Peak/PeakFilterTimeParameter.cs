using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;

/// <summary>
/// The filter time of the extended signal processing's peaks. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class PeakFilterTimeParameter : LongParameterDecoratorBase, IPeakFilterTimeParameter
{
    public PeakFilterTimeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PeakFilterTimeParameter>
        {
            Id = "V_ObjectTracking",
            SubIndex = 2,
            Title = "Peak filter time"
        };
    }
}
