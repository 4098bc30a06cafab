/*
 * Text provider for the RR30 plugin; all behaviour comes from PluginTextsBase bound to
 * RR30DeviceModelBase.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.RR30
{
    public class RR30PluginTexts : PluginTextsBase<RR30DeviceModelBase>
    {
    }
}
