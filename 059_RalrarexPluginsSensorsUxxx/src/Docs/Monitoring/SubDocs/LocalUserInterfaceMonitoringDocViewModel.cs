/*
 * Monitoring variant of the local user interface document. It flags itself as a monitoring doc and
 * sets device access restriction on the IHaveDeviceAccessRestriction instance it is attached to,
 * clearing it on detach; null instances are skipped.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring.SubDocs;

public sealed class LocalUserInterfaceMonitoringDocViewModel
    : LocalUserInterfaceDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public LocalUserInterfaceMonitoringDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager) => IsMonitoringDoc = true;

    public void Attach(IHaveDeviceAccessRestriction? instance) => instance?.RestrictDeviceAccess(true);

    public void Detach(IHaveDeviceAccessRestriction? instance) => instance?.RestrictDeviceAccess(false);
}
