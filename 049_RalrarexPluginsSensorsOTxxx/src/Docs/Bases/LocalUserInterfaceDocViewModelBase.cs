/*
 * Base view model for an OTxxx device's local user interface doc. It gives a fixed title and sort
 * position, adds no components, and attaches to the monitoring or the parametrization tabbed doc
 * according to a protected flag.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases
{
    public abstract class LocalUserInterfaceDocViewModelBase : DeviceDocBaseViewModel<OTxxxDeviceModelBase>
    {
        /// <summary>
        /// False by default, so the doc attaches to the parametrization tabbed doc unless a derived
        /// class sets it to true.
        /// </summary>
        protected bool IsMonitoringDoc;

        protected LocalUserInterfaceDocViewModelBase(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => DocTitles.LocalUserInterface;
        
        public override int SortingIndex => 4;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return IsMonitoringDoc ? item is MonitoringTabbedDocViewModel : item is Parametrization.ParametrizationTabbedDocViewModel;
        }   

        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
