/*
 * Editable parametrization document built on the shared chart base. Its set-point sliders accept
 * input, and it sorts after the monitoring document's index 0.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PTxx.Docs
{
    public class ParametrizationDocViewModel : DocViewModelBase
    {
        public ParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory) => DisplayName = DocTitles.Parametrization;

        public override int SortingIndex => 1;

        protected override bool IsDocumentReadOnly() => false;
    }
}
