/*
 * Monitoring variant of the local user interface document; unlike the data acquisition and
 * input/output variants, its base needs no chart area factory. It marks itself as a monitoring
 * document, restricts device access on each attached IHaveDeviceAccessRestriction group and lifts
 * the restriction on detach.
 */
using Ralrarex.Plugins.Sensors.O500.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Monitoring.SubDocs
{
    public sealed class LocalUserInterfaceMonitoringDocViewModel : LocalUserInterfaceDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public LocalUserInterfaceMonitoringDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            IsMonitoringDoc = true;
        }

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(isRestricted: true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(isRestricted: false);
        }
    }
}
