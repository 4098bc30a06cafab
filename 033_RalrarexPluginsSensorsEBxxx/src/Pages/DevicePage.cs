/*
 * Supplies the device page for EBxxx device models with the fixed display name "EBxxx". It also
 * provides a video link id, which only the 40001 model returns.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.EBxxx.Pages
{
    public class DevicePage : DevicePageBase<EBxxxDeviceModelBase>, IHaveVideoLink
    {
        /// <summary>
        /// The setter is protected, so only this class and subclasses can replace the name.
        /// </summary>
        public override string PageDisplayName { get; protected set; } = "EBxxx";

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        {
        }

        public string VideoLinkId
        {
            get
            {
                // The id is picked from the concrete model type; any other EBxxx model gets an
                // empty string.
                if (_deviceModel is EBxxxDeviceModel40001)
                    return "EBxxx_INTRO_VIDEO";
                return string.Empty;
            }
        }
    }
}
