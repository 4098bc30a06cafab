using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Plugins.Sensors.RR30.DataLayer.Sensors.RR30;

namespace Ralrarex.Plugins.Sensors.RR30
{
    /// <summary>
    /// All texts are keyed to RR30DeviceModelBase, so every variant shares them.
    /// </summary>
    public class RR30PluginTexts : PluginTextsBase<RR30DeviceModelBase>
    {
    }
}
