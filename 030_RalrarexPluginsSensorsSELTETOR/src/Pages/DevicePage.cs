/*
 * Device page for models based on SELTETORDeviceModelBase, titled with the plugin name and
 * exposing a video link key through IHaveVideoLink.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Pages;

public class DevicePage : DevicePageBase<SELTETORDeviceModelBase>, IHaveVideoLink
{
    /// <summary>
    /// Default title; the protected setter allows it to be replaced from within the class
    /// hierarchy.
    /// </summary>
    public override string PageDisplayName { get; protected set; } = "SELTETOR";

    public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices,
        IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
    {
    }

    public string VideoLinkId => "Dxx_INTRO_VIDEO";
}
