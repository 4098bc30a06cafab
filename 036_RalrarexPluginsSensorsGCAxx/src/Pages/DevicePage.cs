/*
 * Defines the GCAxx device page. It fixes the page display name to "GCAxx" and passes the device
 * model manager, core services and text provider unchanged to DevicePageBase for
 * GCAxxDeviceModelBase.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Plugins.Sensors.GCAxx.Docs;

namespace Ralrarex.Plugins.Sensors.GCAxx.Pages
{
    public class DevicePage : DevicePageBase<GCAxxDeviceModelBase>
    {
        public override string PageDisplayName { get; protected set; } = "GCAxx";

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices,
            IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
        {
        }
    }
}
