/*
 * Chart doc for data acquisition under the parametrization tab. Unlike its monitoring counterpart,
 * it keeps the base IsMonitoring value and does not implement IGroupAware.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.PLPxx.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Parametrization.SubDocs
{
    public class DataAcquisitionParametrizationDocViewModel : ChartDocViewModelBase
    {
        public DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.DataAcquisition;
        }

        /// <summary>
        /// Set to 0 here, against 20 for input/output and 40 for save-and-restore among the
        /// parametrization sub-docs.
        /// </summary>
        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
