/*
 * Monitoring variant of the local user interface document. It flags itself as a monitoring doc
 * and, through Attach and Detach, switches device access restriction on and off for each group; a
 * null group is ignored.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring.SubDocs;

public sealed class LocalUserInterfaceMonitoringDocViewModel : LocalUserInterfaceDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public LocalUserInterfaceMonitoringDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        IsMonitoringDoc = true;
    }

    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(false);
    }
}
