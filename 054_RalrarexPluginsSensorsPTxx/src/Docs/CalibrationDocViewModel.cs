/*
 * A document view model that shows under the calibration title, sorts at index 2 and reports
 * itself as not read-only.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PTxx.Docs;

public class CalibrationDocViewModel : DocViewModelBase
{
    public CalibrationDocViewModel(IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory) :
        base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.Calibration;
    }

    public override int SortingIndex => 2;

    protected override bool IsDocumentReadOnly() => false;
}
