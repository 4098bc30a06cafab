/*
 * Base view model for the local user interface document of an O500 device. It adds no components
 * and only sets the title, sort position 4, and the hosting tabbed document, which depends on
 * IsMonitoringDoc.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O500.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.O500.Docs.Parametrization;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Bases
{
    public abstract class LocalUserInterfaceDocViewModelBase : DeviceDocBaseViewModel<O500DeviceModelBase>
    {
        /// <summary>
        /// Set by derived classes to pick monitoring or parametrization hosting.
        /// </summary>
        protected bool IsMonitoringDoc;

        protected LocalUserInterfaceDocViewModelBase(IDeviceModelManager deviceModelManager) 
            : base(deviceModelManager)
        {
        }
        
        public override string DisplayName => DocTitles.LocalUserInterface;

        public override int SortingIndex => 4;
        
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (!IsMonitoringDoc)
            {
                return item is ParametrizationTabbedDocViewModel;
            }

            return item is MonitoringTabbedDocViewModel;
        }

        /// <summary>
        /// Intentionally empty, since this document creates no charts or other components.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
