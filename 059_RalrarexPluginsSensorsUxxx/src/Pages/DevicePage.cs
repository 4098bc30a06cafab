/*
 * Supplies the device page for this plugin's device models by forwarding the injected services to
 * the shared base page, and exposes a fixed video link key.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.Uxxx.Pages;

public class DevicePage : DevicePageBase<UxxxDeviceModelBase>, IHaveVideoLink
{
    /// <summary>
    /// The setter is protected, so derived pages can replace this default name.
    /// </summary>
    public override string PageDisplayName { get; protected set; } = "U500Fam";

    public DevicePage(
        IDeviceModelManager deviceModelManager,
        ICoreServices coreServices,
        IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
    {
    }

    public string VideoLinkId => "UXXX_INTRO_VIDEO";
}
