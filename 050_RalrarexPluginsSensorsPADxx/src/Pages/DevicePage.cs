/*
 * Declares the PADxx device page. It passes its services to the generic base page, displays the
 * name "PADxx" and exposes an introductory video link through IHaveVideoLink.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.PADxx.Pages
{
    public class DevicePage
        : DevicePageBase<PADxxDeviceModelBase>, IHaveVideoLink
    {
        public override string PageDisplayName { get; protected set; } = "PADxx";

        public DevicePage(
            IDeviceModelManager deviceModelManager,
            ICoreServices coreServices,
            IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        {
        }

        /// <summary>
        /// This constant key identifies the intro video; it is a lookup key, not a link.
        /// </summary>
        public string VideoLinkId => "PADxx_INTRO_VIDEO";
    }
}
