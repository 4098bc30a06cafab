/*
 * Defines the OE40 device page, which passes its three services straight to DevicePageBase and
 * overrides only the display name.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.OE40.Pages
{
    public class DevicePage : DevicePageBase<OE40DeviceModelBase>
    {
        #region Overrides

        /// <summary>
        /// The setter is protected, so a derived class can change the name after it starts as
        /// "OE40".
        /// </summary>
        public override string PageDisplayName { get; protected set; } = "OE40";

        #endregion

        #region Construction

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
        {
        }

        #endregion

        #region Implementation of IHelpTipsPageViewModel

        /// <summary>
        /// Returns a fixed identifier string for the intro video rather than a value taken from the
        /// device.
        /// </summary>
        public string VideoLinkId => "OE40_INTRO_VIDEO";

        #endregion
    }
}
