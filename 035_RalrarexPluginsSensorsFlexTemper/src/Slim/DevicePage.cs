/*
 * Device page for the Slim FlexTop models, typed on FlexTopSlimDeviceModelBase, with a fixed
 * title; it passes the model manager, core services and text provider straight to the base page.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim
{
    public class DevicePage : DevicePageBase<FlexTopSlimDeviceModelBase>
    {
        /// <summary>
        /// Starts as the literal "FlexTop 2202"; the protected setter lets derived pages replace
        /// it.
        /// </summary>
        public override string PageDisplayName { get; protected set; } = "FlexTop 2202";

        public DevicePage(
            IDeviceModelManager deviceModelManager,
            ICoreServices coreServices,
            IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        { }
    }
}
