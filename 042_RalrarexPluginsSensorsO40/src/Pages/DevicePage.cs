/*
 * Supplies the device page for O40 device models. It passes its services on to DevicePageBase and
 * shows the fixed name "O40".
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.O40.Pages
{
    public class DevicePage : DevicePageBase<O40DeviceModelBase>
    {
        /// <summary>
        /// All three services go unchanged to the base constructor.
        /// </summary>
        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        {
        }

        /// <inheritdoc />
        public override string PageDisplayName { get; protected set; } = "O40";
    }
}
