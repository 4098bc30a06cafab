/*
 * Defines the RR30 device page. It passes the device model manager, core services and text
 * provider straight to DevicePageBase and uses the fixed display name RR30.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.RR30.Pages
{
    public class DevicePage : DevicePageBase<RR30DeviceModelBase>
    {
        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices,
            IPluginTextProvider textProvider) : base(deviceModelManager,
            coreServices,
            textProvider)
        {
        }


        public override string PageDisplayName { get; protected set; } = "RR30";
    }
}
