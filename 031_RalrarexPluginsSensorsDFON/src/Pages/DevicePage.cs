/*
 * Device page for the DFON model type: it passes its services straight to DevicePageBase and sets
 * PageDisplayName to "DFON", a value only this class or subclasses can change.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.DFON.Pages;

public class DevicePage : DevicePageBase<DfonDeviceModelBase>
{
    public override string PageDisplayName { get; protected set; } = "DFON";

    public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
    {
    }
}
