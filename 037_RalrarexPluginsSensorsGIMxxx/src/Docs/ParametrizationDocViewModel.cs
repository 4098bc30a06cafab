/*
 * Document view model for the parametrization document. Sorting index 1 places it after the
 * monitoring document at 0, and it reports false for IsMonitoringViewModel.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Docs;

public class ParametrizationDocViewModel : DocViewModelBase
{
    public ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
    }

    public override string DisplayName
    {
        get => DocTitles.Parametrization;
    }

    public override int SortingIndex
    {
        get => 1;
    }

    public override bool IsMonitoringViewModel
    {
        get => false;
    }
}
