/*
 * Provides the device page for GIMxxx device models. It passes the model manager, core services
 * and text provider to the base page and sets the display name to "GIMxxx".
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Pages
{
    public class DevicePage : DevicePageBase<GIMxxxDeviceModelBase>
    {
        /// <summary>
        /// The protected setter lets this class or its base replace the initial name.
        /// </summary>
        public override string PageDisplayName { get; protected set; } = "GIMxxx";
        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        {
        }
    }
}
