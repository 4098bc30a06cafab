/*
 * Supplies a device page over PP20x device models, adding to the shared base page only a fixed
 * display name and, through IHaveVideoLink, a constant video link key.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.PP20x.Pages
{
    public class DevicePage : DevicePageBase<PP20xDeviceModelBase>, IHaveVideoLink
    {
        /// <summary>
        /// Forwards all three services unchanged to the base page.
        /// </summary>
        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
        {
        }

        public override string PageDisplayName => "PP20x";

        public string VideoLinkId => "PP20X_INTRO_VIDEO";
    }
}
