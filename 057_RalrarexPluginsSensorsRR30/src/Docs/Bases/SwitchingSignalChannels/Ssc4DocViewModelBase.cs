using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring.SubDocs.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization.SubDocs.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Bases.SwitchingSignalChannels
{
    /// <summary>
    /// Base for the SSC 4 document, beside which the installer shows the SSC 4 configuration group
    /// (it holds no charts of its own). Derived classes set IsMonitoringDoc to choose between the
    /// monitoring and the parametrization variant.
    /// </summary>
    public abstract class Ssc4DocViewModelBase : DeviceDocBaseViewModel<RR30DeviceModelBase>
    {
        /// <summary>
        /// Read when the document is matched to its tab.
        /// </summary>
        protected bool IsMonitoringDoc;

        protected Ssc4DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
        }

        public override string DisplayName => DocTitles.Ssc4;

        /// <summary>
        /// Orders this document after the SSC 1 and SSC 2 documents.
        /// </summary>
        public override int SortingIndex => 2;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (IsMonitoringDoc)
            {
                return item is SscsMonitoringTabbedDocViewModel;
            }

            return item is SscsParametrizationTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
