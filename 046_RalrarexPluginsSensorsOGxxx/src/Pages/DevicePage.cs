/*
 * Declares the OGxxx device page with the display name "OG". It forwards its services to
 * DevicePageBase and, through IHaveVideoLink, exposes a fixed video link identifier.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.OGxxx.Pages
{
    public class DevicePage : DevicePageBase<OGxxxDeviceModelBase>, IHaveVideoLink
    {
        public override string PageDisplayName { get; protected set; } = "OG";

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
        {
        }

        /// <summary>
        /// An identifier string rather than a link, and the same for every device this page shows.
        /// </summary>
        public string VideoLinkId => "OGxxx_INTRO_VIDEO";
    }
}
