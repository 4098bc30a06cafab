/*
 * Device page for OM60 models. It passes all services straight to DevicePageBase and only sets the
 * display name, which subclasses may change through the protected setter.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.OM60.Pages
{
    public class DevicePage : DevicePageBase<OM60DeviceModelBase>
    {
        /// <inheritdoc />
        public override string PageDisplayName { get; protected set; } = "OM";

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        {
        }
    }
}
