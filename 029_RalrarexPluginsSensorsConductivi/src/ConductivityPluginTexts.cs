/*
 * Exposes plugin texts through the shared base, typed to the conductivity device model base.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.Conductivity
{
    public class ConductivityPluginTexts : PluginTextsBase<ConductivityDeviceModelBase>
    {
    }
}
