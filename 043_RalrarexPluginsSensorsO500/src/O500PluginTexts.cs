/*
 * Binds the shared plugin text base to O500 device models without adding any texts of its own.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.O500
{
    public class O500PluginTexts : PluginTextsBase<O500DeviceModelBase>
    {
    }
}
