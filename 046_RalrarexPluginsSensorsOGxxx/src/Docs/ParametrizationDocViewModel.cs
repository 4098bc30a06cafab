/*
 * Editable parametrization document, sorted after monitoring (index 1 against 0), whose manual
 * switch point slider accepts edits because IsDocumentReadOnly returns false.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OGxxx.Docs
{
    public class ParametrizationDocViewModel : DocViewModelBase
    {
        public override int SortingIndex => 1;

        public ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.Parametrization;
        }

        protected override bool IsDocumentReadOnly()
        {
            return false;
        }
    }
}
