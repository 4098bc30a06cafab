/*
 * Specializes the shared data-acquisition document view model for the parametrization tab. Both
 * injected services pass straight to the base, and only the ordering and the association are
 * changed.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OF10.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.OF10.Docs.Parametrization.SubDocs
{
    public sealed class DataAcquisitionParametrizationDocViewModel : DataAcquisitionDocViewModelBase
    {
        public DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }

        /// <summary>
        /// A fixed 1 replaces whatever index the base supplies.
        /// </summary>
        public override int SortingIndex => 1;
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // A type test that is true for a ParametrizationTabbedDocViewModel or any subclass of
            // it, and false for null or any other item.
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
