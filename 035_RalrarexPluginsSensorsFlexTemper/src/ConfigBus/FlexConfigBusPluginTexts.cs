/*
 * Ties the shared plugin texts base to the FlexTop ConfigBus model.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus
{
    public class FlexConfigBusPluginTexts : PluginTextsBase<FlexTopConfigBusDeviceModel>
    {
    }
}
