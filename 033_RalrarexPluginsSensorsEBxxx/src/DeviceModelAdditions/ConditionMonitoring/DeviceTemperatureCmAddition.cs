using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;

/// <summary>
/// Adds the device temperature monitoring (its enable and state) and the device temperature
/// lifetime histogram with its range, which the device temperature monitoring group and document
/// show.
/// </summary>
public class DeviceTemperatureCmAddition(bool protocolEditorVisible = false) : DeviceModelAdditionBase, IConditionMonitoringAddition
{
    /// <summary>
    /// As the model hands it in; nothing in this version shows a protocol editor.
    /// </summary>
    public bool ProtocolEditorVisible { get; } = protocolEditorVisible;

    public override void AttachParameters()
    {
        AttachParameter<TemperatureMonitoringEnableParameter>();
        AttachParameter<TemperatureMonitoringStateParameter>();
        AttachParameter<HistogramTemperatureLifeTimeRangeStartParameter>();
        AttachParameter<HistogramTemperatureLifeTimeRangeEndParameter>();
    }

    public override void AttachHistogramParameterSets()
    {
        AttachHistogramParameterSet<DeviceTemperatureLifetimeHistogramParameterSet>();
    }
}
