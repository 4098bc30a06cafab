/*
 * Defines the data acquisition monitoring sub-doc, a chart doc on MonitoringChartDocViewModelBase
 * that gets the shared device model manager and chart area factory and lives under the monitoring
 * tab container.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs;

public class DataAcquisitionMonitoringDocViewModel : MonitoringChartDocViewModelBase
{
    public DataAcquisitionMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(
        deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.DataAcquisition;
    }

    /// <summary>
    /// Index 0 is the lowest of the monitoring sub-doc indices 0, 10, 20 and 30.
    /// </summary>
    public override int SortingIndex => 0;

    /// <summary>
    /// True only when the item is the monitoring container; any other item, or null, gives false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem? item)
    {
        return item is MonitoringTabbedDocViewModel;
    }
}
