/*
 * Defines the device page for the 101015 model, titled "UL" by default, exposing a fixed video
 * link id through IHaveVideoLink and passing all construction to DevicePageBase.
 */
namespace Ralrarex.Plugins.Sensors.ULxx.Pages
{
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.PluginInterfaces.Texts;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.Services.LinkService;
    using Ralrarex.Visuals.SensorPlugin;

    public class DevicePage : DevicePageBase<ULxxDeviceModel101015>, IHaveVideoLink
    {
        /// <summary>
        /// Derived types can change the title, since the setter is protected.
        /// </summary>
        public override string PageDisplayName { get; protected set; } = "UL";

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        {
        }

        public string VideoLinkId => "ULxx_INTRO_VIDEO";
    }
}
