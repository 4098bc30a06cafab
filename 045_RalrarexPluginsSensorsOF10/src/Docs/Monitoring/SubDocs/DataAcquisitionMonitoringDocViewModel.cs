/*
 * Data-acquisition document used inside the monitoring tab: it marks itself as a monitoring
 * document and, as a group-aware doc, switches device access restriction on for each group
 * attached to it and off again on detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OF10.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.OF10.Docs.Monitoring.SubDocs
{
    public sealed class DataAcquisitionMonitoringDocViewModel : DataAcquisitionDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public DataAcquisitionMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            // Set in the constructor so the flag is already true before any group is attached.
            IsMonitoringDoc = true;
        }

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // A null instance is skipped rather than throwing.
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Lifts the restriction that Attach set on the same instance.
            instance?.RestrictDeviceAccess(false);
        }
    }
}
