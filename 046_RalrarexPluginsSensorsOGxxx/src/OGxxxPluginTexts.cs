/*
 * Declares an empty text class typed on OGxxxDeviceModelBase, adding no members.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.OGxxx
{
    public class OGxxxPluginTexts : PluginTextsBase<OGxxxDeviceModelBase>
    {
    }
}
