/*
 * Empty subclass of PluginTextsBase typed on PxxxDeviceModelBase; it inherits every member.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.Pxxx
{
    public class PxxxPluginTexts: PluginTextsBase<PxxxDeviceModelBase>
    {
    }
}
