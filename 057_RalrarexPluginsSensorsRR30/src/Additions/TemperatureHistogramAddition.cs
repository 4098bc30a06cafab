using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The lifetime device temperature histogram and its range, which the condition monitoring doc shows.
/// </summary>
public class TemperatureHistogramAddition : DeviceModelAdditionBase
{
    public override void AttachHistogramParameterSets()
    {
        AttachHistogramParameterSet<DeviceTemperatureLifetimeHistogramParameterSet>();
    }

    public override void AttachParameters()
    {
        AttachParameter<HistogramTemperatureLifeTimeRangeStartParameter>();
        AttachParameter<HistogramTemperatureLifeTimeRangeEndParameter>();
    }
}
