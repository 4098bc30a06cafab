/*
 * Monitoring variant of the input/output document. IsMonitoringDoc is set in the constructor, and
 * Attach and Detach work on groups implementing IHaveDeviceAccessRestriction: restriction is
 * requested when a group is attached and lifted when it is detached.
 */
using Ralrarex.Plugins.Sensors.O500.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Monitoring.SubDocs
{
    public sealed class InputOutputMonitoringDocViewModel : InputOutputDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public InputOutputMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
            IsMonitoringDoc = true;
        }

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(isRestricted: true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Detach mirrors Attach by passing false, and a null instance is skipped.
            instance?.RestrictDeviceAccess(isRestricted: false);
        }
    }
}
