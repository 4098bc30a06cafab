/*
 * Defines the input/output monitoring sub-doc, a chart doc on MonitoringChartDocViewModelBase with
 * the shared device model manager and chart area factory, placed under the monitoring tab
 * container.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs;

public class InputOutputMonitoringDocViewModel : MonitoringChartDocViewModelBase
{
    public InputOutputMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager,
        chartAreaFactory)
    {
        DisplayName = DocTitles.InputOutput;
    }

    /// <summary>
    /// Index 20 falls between the switching signal channels tab (10) and the local user interface
    /// doc (30).
    /// </summary>
    public override int SortingIndex => 20;

    /// <summary>
    /// Matches only the monitoring container; null or any other item gives false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem? item)
    {
        return item is MonitoringTabbedDocViewModel;
    }
}
