/*
 * Device page for this plugin's device models, with a fixed page display name and a fixed video
 * link id exposed through IHaveVideoLink; everything else comes from DevicePageBase.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.Selrivan.Pages
{
    public class DevicePage : DevicePageBase<SelrivanDeviceModelBase>, IHaveVideoLink
    {
        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
        {
        }

        public override string PageDisplayName { get; protected set; } = "IRxxFam";

        public string VideoLinkId => "SELRIVAN_INTRO_VIDEO";
    }
}
