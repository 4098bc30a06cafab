/*
 * Supplies the shared display name, sort position 5 and tab association for the RR30 local user
 * interface doc, which creates no chart components of its own.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Bases
{
    public abstract class LocalUserInterfaceDocViewModelBase : DeviceDocBaseViewModel<RR30DeviceModelBase>
    {
        protected bool IsMonitoringDoc;

        protected LocalUserInterfaceDocViewModelBase(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager) { }

        public override string DisplayName => DocTitles.LocalUserInterface;

        public override int SortingIndex => 5;

        /// <summary>
        /// IsMonitoringDoc is false by default, so the doc joins the parametrization tabbed doc
        /// unless a derived class sets the flag to true; then it joins the monitoring tabbed doc.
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
