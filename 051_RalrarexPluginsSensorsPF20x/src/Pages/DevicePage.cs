namespace Ralrarex.Plugins.Sensors.PF20x.Pages
{
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.PluginInterfaces.Texts;
    using Ralrarex.Common.Services.LinkService;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Visuals.SensorPlugin;

    /// <inheritdoc cref="DevicePageBase{T}" />
    public class DevicePage : DevicePageBase<PF20xDeviceModelBase>, IHaveVideoLink
    {
        #region Constructors and Destructors

        /// <inheritdoc />
        public DevicePage(
            IDeviceModelManager deviceModelManager,
            ICoreServices coreServices,
            IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        {
        }

        #endregion

        #region Public Properties

        /// <inheritdoc />
        public override string PageDisplayName { get; protected set; } = "PF20x";
        #endregion
        #region IHarveVideoLink

        /// <inheritdoc />
        public string VideoLinkId => "PF20_INTRO_VIDEO";

        #endregion
    }
}
