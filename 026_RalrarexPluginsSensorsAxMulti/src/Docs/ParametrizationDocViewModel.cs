/*
 * Chart document marked as not being the monitoring view and titled Parametrization; unlike the
 * monitoring document, it takes no part in group device access restriction.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.AxMulti.Docs
{
    public class ParametrizationDocViewModel : ChartDocBaseViewModel
    {
        public ParametrizationDocViewModel(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }

        protected override bool IsMonitoringDoc => false;

        /// <summary>
        /// One above the monitoring document's index 0.
        /// </summary>
        public override int SortingIndex => 1;

        public override string DisplayName => DocTitles.Parametrization;
    }
}
