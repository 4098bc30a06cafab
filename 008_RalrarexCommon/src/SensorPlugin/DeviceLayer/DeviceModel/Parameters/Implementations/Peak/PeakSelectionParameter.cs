using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;

/// <summary>
/// Which reflector peak the double-peak model measures. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class PeakSelectionParameter : LongParameterDecoratorBase, IPeakSelectionParameter
{
    public PeakSelectionParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PeakSelectionParameter>
        {
            Id = "V_PeakSelection",
            SubIndex = 0,
            Title = "Peak selection"
        };
    }
}
