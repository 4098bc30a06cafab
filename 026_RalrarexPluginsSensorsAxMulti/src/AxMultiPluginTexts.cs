/*
 * Plugin texts bound to the AxMulti device model base, with no additions.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.AxMulti;
public class AxMultiPluginTexts : PluginTextsBase<AxMultiDeviceModelBase>
{
    public AxMultiPluginTexts()
    {
    }
}
