/*
 * Monitoring doc built on the shared chart base. It sets IsMonitoringDoc so every slider is
 * read-only and sorts with index 0, and while a group member is attached it asks that member to
 * restrict device access.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Minetro.Docs
{
    public sealed class MonitoringDocViewModel : ChartDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public MonitoringDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        )
            : base(
                deviceModelManager,
                chartAreaFactory
            )
        {
            DisplayName = DocTitles.Monitoring;
            IsMonitoringDoc = true;
        }

        public override int SortingIndex => 0;

        /// <summary>
        /// Attach turns the restriction on and Detach turns it off; a null instance is ignored
        /// through the null-conditional call.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is Pages.DevicePage;
        }
    }
}
