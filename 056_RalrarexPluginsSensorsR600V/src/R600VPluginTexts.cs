/*
 * Plugin texts bound to the R600V device model base, adding nothing.
 */
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;

namespace Ralrarex.Plugins.Sensors.R600V
{
    public class R600VPluginTexts : PluginTextsBase<R600VDeviceModelBase>
    {
    }
}
