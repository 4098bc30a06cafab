using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The lifetime supply voltage histogram and its range, which the condition monitoring doc shows.
/// </summary>
public class VoltageHistogramAddition : DeviceModelAdditionBase
{
    public override void AttachHistogramParameterSets()
    {
        AttachHistogramParameterSet<PowerSupplyVoltageLifetimeHistogramParameterSet>();
    }

    public override void AttachParameters()
    {
        AttachParameter<HistogramVoltageLifeTimeRangeStartParameter>();
        AttachParameter<HistogramVoltageLifeTimeRangeEndParameter>();
    }
}
