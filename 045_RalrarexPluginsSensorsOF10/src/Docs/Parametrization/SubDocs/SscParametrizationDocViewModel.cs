/*
 * Ties the shared SSC document view model to the parametrization tab, passing both services
 * unchanged to the base; unlike the data-acquisition counterpart, it keeps the base sorting index.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OF10.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.OF10.Docs.Parametrization.SubDocs
{
    public sealed class SscParametrizationDocViewModel : SscDocViewModelBase
    {
        public SscParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // A null item, or any item outside the ParametrizationTabbedDocViewModel hierarchy,
            // yields false.
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
