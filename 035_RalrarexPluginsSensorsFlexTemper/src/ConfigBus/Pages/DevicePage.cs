/*
 * Binds the generic device page base to FlexTopConfigBusDeviceModel, gives it a display name, and
 * hands all three injected services straight to the base constructor.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Pages
{
    public class DevicePage : DevicePageBase<FlexTopConfigBusDeviceModel>
    {
        /// <summary>
        /// This is only the initial value; the protected setter lets the base or derived code
        /// replace it.
        /// </summary>
        public override string PageDisplayName { get; protected set; } = "Flex Temperature";

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        {
        }
    }
}
