/*
 * Base for parametrization chart documents, built on the same chart base as the monitoring
 * documents but reporting itself as not monitoring and claiming only channel parametrization
 * tabbed documents.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Parametrization.SubDocs.MeasurementChannels;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Bases
{
    public abstract class ParametrizationDocViewModelBase : ChartDocViewModelBase
    {
        protected ParametrizationDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        protected override bool IsMonitoringDoc => false;

        /// <summary>
        /// Type check only: a null item or any other item type yields false.
        /// </summary>
        public override bool IsAssociatedWithItem(Common.PluginInterfaces.IAssociableItem item)
        {
            return item is ChannelParametrizationTabbedDocViewModel;
        }
    }
}
