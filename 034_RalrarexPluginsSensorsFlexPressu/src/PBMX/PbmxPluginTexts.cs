/*
 * Declares no members of its own and binds PluginTextsBase to PbmxDeviceModel.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX
{
    public class PbmxPluginTexts : PluginTextsBase<PbmxDeviceModel>
    {
        public PbmxPluginTexts()
        {
        }
    }
}
