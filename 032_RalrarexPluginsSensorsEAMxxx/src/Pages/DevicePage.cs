/*
 * Defines the EAMxxx device page, which hands its services unchanged to the generic page base and
 * sets only the name shown for the page.
 */
namespace Ralrarex.Plugins.Sensors.EAMxxx.Pages
{
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.PluginInterfaces.Texts;
    using Ralrarex.Visuals.SensorPlugin;

    public class DevicePage : DevicePageBase<IEAMxxxDeviceModelBase>
    {
        public override string PageDisplayName { get; protected set; } = "EAMxxx";

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        {
        }
    }
}
