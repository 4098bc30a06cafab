/*
 * Binds PluginTextsBase to OTxxxDeviceModelBase and adds no members of its own.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.OTxxx
{
    public class OTxxxPluginTexts : PluginTextsBase<OTxxxDeviceModelBase>
    {
        public OTxxxPluginTexts()
        {
        }
    }
}
