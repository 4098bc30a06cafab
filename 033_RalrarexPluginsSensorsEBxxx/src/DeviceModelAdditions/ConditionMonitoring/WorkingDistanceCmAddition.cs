using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.BinIntervals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;

/// <summary>
/// Adds the working distance with its monitoring (enable and state) and its histogram with range
/// and bin intervals, which the working distance document and group show.
/// </summary>
public class WorkingDistanceCmAddition : DeviceModelAdditionBase, IConditionMonitoringAddition
{
    public override void AttachParameters()
    {
        AttachParameter<WorkingDistanceParameter>();
        AttachParameter<WorkingDistanceMonitoringEnableParameter>();
        AttachParameter<WorkingDistanceMonitoringStateParameter>();
        AttachParameter<HistogramWorkingDistanceRangeStartParameter>();
        AttachParameter<HistogramWorkingDistanceRangeEndParameter>();
    }

    public override void AttachHistogramParameterSets()
    {
        AttachHistogramParameterSet<WorkingDistanceHistogramParameterSet>();
    }

    public override void AttachHistogramBinIntervals()
    {
        DeviceModel.AttachHistogramBinIntervals<WorkingDistanceHistogramBinIntervals>();
    }
}
