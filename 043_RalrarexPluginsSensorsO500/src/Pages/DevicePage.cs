/*
 * Defines the O500 device page, the item to which the monitoring, parametrization and diagnosis
 * documents attach. It shows the name O500 and exposes a fixed video link identifier through
 * IHaveVideoLink.
 */
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.Services.LinkService;

namespace Ralrarex.Plugins.Sensors.O500.Pages
{
    public class DevicePage : DevicePageBase<O500DeviceModelBase>, IHaveVideoLink
    {
        public override string PageDisplayName { get; protected set; } = "O500";

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
        {
        }

        public string VideoLinkId => "O500_INTRO_VIDEO";
    }
}
