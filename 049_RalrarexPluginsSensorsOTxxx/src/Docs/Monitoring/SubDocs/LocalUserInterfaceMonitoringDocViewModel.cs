/*
 * Local user interface doc in monitoring mode, set by the constructor. Device access is restricted
 * on attach and released on detach, and null instances are ignored.
 */
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs;

public sealed class
    LocalUserInterfaceMonitoringDocViewModel : LocalUserInterfaceDocViewModelBase, IGroupAware<
        IHaveDeviceAccessRestriction>
{
    public LocalUserInterfaceMonitoringDocViewModel(IDeviceModelManager deviceModelManager)
        : base( deviceModelManager) => IsMonitoringDoc = true;

    public void Attach(IHaveDeviceAccessRestriction instance)
        => instance?.RestrictDeviceAccess(true);

    public void Detach(IHaveDeviceAccessRestriction instance)
        => instance?.RestrictDeviceAccess(false);
}
