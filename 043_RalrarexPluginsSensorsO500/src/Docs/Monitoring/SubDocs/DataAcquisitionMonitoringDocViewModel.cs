/*
 * Monitoring variant of the data acquisition document. It sets IsMonitoringDoc and, as a
 * group-aware document, switches device access restriction on for each attached group that
 * implements IHaveDeviceAccessRestriction and off again when that group is detached.
 */
using Ralrarex.Plugins.Sensors.O500.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Monitoring.SubDocs
{
    public sealed class DataAcquisitionMonitoringDocViewModel : DataAcquisitionDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public DataAcquisitionMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
            IsMonitoringDoc = true;
        }

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // The null-conditional call means a null instance is ignored rather than throwing.
            instance?.RestrictDeviceAccess(isRestricted: true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(isRestricted: false);
        }
    }
}
