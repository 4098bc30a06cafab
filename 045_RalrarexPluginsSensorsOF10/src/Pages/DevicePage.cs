/*
 * Provides the OF10 device page. It hands the device model manager, core services and text
 * provider unchanged to the generic device page base and only sets a fixed page name.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Visuals.SensorPlugin;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.OF10.Pages
{
    public class DevicePage: DevicePageBase<OF10DeviceModelBase>
    {
        /// <summary>
        /// The default name is "OF10", and the protected setter lets derived pages replace it.
        /// </summary>
        public override string PageDisplayName { get; protected set; } = "OF10";

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
        {
        }
    }
}
