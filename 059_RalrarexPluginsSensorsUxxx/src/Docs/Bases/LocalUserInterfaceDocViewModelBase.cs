/*
 * Abstract base view model for a device document titled as the local user interface; subclasses
 * choose, via the monitoring flag, whether it pairs with the monitoring or the parametrization
 * tabbed document.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases
{
    public abstract class LocalUserInterfaceDocViewModelBase : DeviceDocBaseViewModel<UxxxDeviceModelBase>
    {
        /// <summary>
        /// Defaults to false, so unless a subclass sets it before association is checked, the
        /// document pairs with the parametrization view.
        /// </summary>
        protected bool IsMonitoringDoc;
        protected LocalUserInterfaceDocViewModelBase(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

        public override string DisplayName => DocTitles.LocalUserInterface;
        public override int SortingIndex => 3;

        /// <summary>
        /// Matches by type only: any parametrization tabbed document when the flag is false, any
        /// monitoring tabbed document when it is true.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (!IsMonitoringDoc)
            {
                return item is ParametrizationTabbedDocViewModel;
            }

            return item is MonitoringTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents() { }
    }
}
