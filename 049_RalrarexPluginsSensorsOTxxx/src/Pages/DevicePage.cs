/*
 * Declares the sensor's main device page by binding the shared device page base to this family's
 * device model, adding a fixed title and an intro video key; everything else comes from the base.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.OTxxx.Pages
{
    /// <summary>
    /// This is the main page of the device
    /// </summary>
    public class DevicePage : DevicePageBase<OTxxxDeviceModelBase>, IHaveVideoLink
    {
        public override string PageDisplayName { get; protected set; } = "OTxxx";

        /// <summary>
        /// A fixed identifier string, not an address, so it must match the key used wherever video
        /// links are looked up.
        /// </summary>
        public string VideoLinkId => "OTxxx_INTRO_VIDEO";

        /// <summary>
        /// Hands all dependencies straight to the base class, which does all page setup.
        /// </summary>
        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
        {
        }
    }
}
