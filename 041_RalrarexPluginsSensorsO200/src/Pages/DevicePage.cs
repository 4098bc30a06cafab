/*
 * Device page for O200 sensors, the item that the monitoring and parametrization documents attach
 * to. It shows the name O200 and exposes a fixed video link id through IHaveVideoLink.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Plugins.Sensors.O200.Docs.Monitoring;
using Caliburn.Micro;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.O200.Pages
{
    public class DevicePage : DevicePageBase<O200DeviceModelBase>, IHaveVideoLink
    {
        public override string PageDisplayName { get; protected set; } = "O200";
        
        #region Construction

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
        {
        }

        #endregion

        #region IHaveVideoLink
        /// <summary>
        /// A fixed key, not an address; the page does nothing else with it.
        /// </summary>
        public string VideoLinkId => "O200_INTRO_VIDEO";

        #endregion
    }
}
