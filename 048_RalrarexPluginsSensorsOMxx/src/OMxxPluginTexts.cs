using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.OMxx
{
    /// <summary>
    /// Takes care of all the language specific parts of the plugin.
    /// </summary>
    public class OMxxPluginTexts : PluginTextsBase<OMxxDeviceModelBase>
    {
    }
}
