/*
 * Parametrization document view model that only passes its device model manager and chart area
 * factory to the shared document base and reports sorting index 1, after monitoring's 0.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Docs
{
    public class ParametrizationDocViewModel : DocViewModelBase
    {
        public ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        public override string DisplayName => DocTitles.Parametrization;

        public override int SortingIndex => 1;
    }
}
