/*
 * Text set bound to the Slim FlexTop device model base.
 */
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim
{
    public class FlexPluginTexts : PluginTextsBase<FlexTopSlimDeviceModelBase>
    {
    }
}
