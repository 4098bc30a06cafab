/*
 * Monitoring-tab variant of the SSC document: it is flagged as a monitoring document and restricts
 * device access for every group attached to it, releasing the restriction again when that group
 * detaches.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OF10.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.OF10.Docs.Monitoring.SubDocs
{
    public sealed class SscMonitoringDocViewModel : SscDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public SscMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            IsMonitoringDoc = true;
        }

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // The `?.` makes a null instance a no-op instead of an exception.
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Passing false undoes the restriction applied in Attach.
            instance?.RestrictDeviceAccess(false);
        }
    }
}
