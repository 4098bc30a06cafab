/*
 * Defines the device page for PbsnDeviceModel with the display name PBSN. It forwards the device
 * model manager, core services and text provider to DevicePageBase and adds nothing else.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Pages;

public class DevicePage : DevicePageBase<PbsnDeviceModel>
{
    public override string PageDisplayName { get; protected set; } = "PBSN";

    public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) :
        base(deviceModelManager, coreServices, textProvider)
    {
    }
}
