/*
 * Defines the calibration document for a conductivity device. It is a chart-based doc titled from
 * DocTitles.Calibration that attaches only to a DevicePage, where the left-pane calibration group
 * attaches to it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;
using Ralrarex.Plugins.Sensors.Conductivity.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Calibration;

public class CalibrationDocViewModel : ChartDocViewModelBase
{
    public CalibrationDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory
    ) : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.Calibration;
    }

    /// <summary>
    /// Index 2, set against the values 0 and 1 of the monitoring and parametrization docs that also
    /// attach to DevicePage.
    /// </summary>
    public override int SortingIndex => 2;

    public override bool IsAssociatedWithItem(IAssociableItem? item)
    {
        return item is DevicePage;
    }
}
