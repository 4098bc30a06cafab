using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Pages;

/// <summary>
/// Root page for the PFMH device model; its documents attach to it.
/// </summary>
public class DevicePage : DevicePageBase<PfmhDeviceModel>
{
    public override string PageDisplayName { get; protected set; } = "PFMH";

    public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) :
        base(deviceModelManager, coreServices, textProvider)
    {
    }
}
