/*
 * Gives a condition monitoring model its speed lifetime histogram. AttachParameters adds the range
 * start and end, and AttachHistogramParameterSets adds the speed lifetime set.
 * AttachHistogramBinIntervals registers the bin intervals on DeviceModel itself, not through a
 * helper of the addition base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.BinIntervals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;

/// <summary>
/// Adds the speed lifetime histogram with its range and bin intervals, which the speed condition
/// monitoring document shows.
/// </summary>
public class SpeedCmAddition : DeviceModelAdditionBase, IConditionMonitoringAddition
{
    public override void AttachParameters()
    {
        AttachParameter<HistogramSpeedLifeTimeRangeStartParameter>();
        AttachParameter<HistogramSpeedLifeTimeRangeEndParameter>();
    }

    public override void AttachHistogramParameterSets()
    {
        AttachHistogramParameterSet<SpeedLifetimeHistogramParameterSet>();
    }

    public override void AttachHistogramBinIntervals()
    {
        DeviceModel.AttachHistogramBinIntervals<SpeedLifetimeHistogramBinIntervals>();
    }
}
