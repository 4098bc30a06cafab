/*
 * Text provider for this plugin; all behavior is inherited from PluginTextsBase for its device
 * model base type.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.Selrivan
{
    public class SelrivanPluginTexts : PluginTextsBase<SelrivanDeviceModelBase>
    {
    }
}
