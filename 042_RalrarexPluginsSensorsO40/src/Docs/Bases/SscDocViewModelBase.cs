/*
 * Sets up a switching-signal-channels chart document for both monitoring and parametrization: it
 * sets sort index zero and the title, links to the matching tabbed document, builds one binary
 * chart and adds the Ssc1 state signal's graph to it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.O40.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.O40.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O40.Docs.Bases;

public abstract class SscDocViewModelBase(
    IDeviceModelManager deviceModelManager,
    IChartAreaFactory chartAreaFactory) : ChartDocViewModelBase(deviceModelManager, chartAreaFactory)
{
    public override int SortingIndex
    {
        get { return 0; }
    }

    public override string DisplayName
    {
        get { return DocTitles.SwitchingSignalChannels; }
    }

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // A monitoring document links only to a monitoring tabbed document; any other links only
        // to a parametrization one.
        return IsMonitoringDoc ? item is MonitoringTabbedDocViewModel : item is ParametrizationTabbedDocViewModel;
    }
    
    protected override void InitializeDeviceDocComponents()
    {
        InitializeSscBinaryChart(SscBinaryChartTitle);
    }
    
    protected override void AddValueOverTimeGraphsToCharts()
    {
        // Uses the same title as the chart initialization so the graph is paired with that chart.
        SetSscXBinaryLineGraphToBinaryChart(
            _sscBinaryChart,
            SscBinaryChartTitle,
            DeviceModel.GetSignal<ISsc1StateSignal>());
    }
}
