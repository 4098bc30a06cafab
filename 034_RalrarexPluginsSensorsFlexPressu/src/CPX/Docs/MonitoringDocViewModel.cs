/*
 * Monitoring document for the CPX device, sorted first and shown for device pages. Groups that
 * support access restriction are restricted while attached to it and released when detached.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Pages;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Docs;

public class MonitoringDocViewModel : DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public override string DisplayName => DocTitles.Monitoring;

    public override int SortingIndex => 0;

    public MonitoringDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        // A null instance is skipped by the conditional call; Detach passes false to lift the same
        // restriction.
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(false);
    }

    public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;
}
