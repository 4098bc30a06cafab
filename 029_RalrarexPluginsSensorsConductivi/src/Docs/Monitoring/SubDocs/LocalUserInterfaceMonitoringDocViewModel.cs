/*
 * Defines the local user interface monitoring sub-doc, a chart doc on
 * MonitoringChartDocViewModelBase that takes the device model manager and chart area factory and
 * sits under the monitoring tab container.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs;

public class
    LocalUserInterfaceMonitoringDocViewModel : MonitoringChartDocViewModelBase
{
    public LocalUserInterfaceMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager,
        chartAreaFactory)
    {
        DisplayName = DocTitles.LocalUserInterface;
    }

    /// <summary>
    /// Index 30 is the highest of the monitoring sub-doc indices 0, 10, 20 and 30.
    /// </summary>
    public override int SortingIndex => 30;

    /// <summary>
    /// Matches only the monitoring container; null or any other item gives false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem? item)
    {
        return item is MonitoringTabbedDocViewModel;
    }
}
