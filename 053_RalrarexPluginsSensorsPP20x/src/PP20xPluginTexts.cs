using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    /// <summary>
    /// Use it making your customized texts for your sensor.
    /// Add all views (un)-typed of your sensor.
    /// </summary>
    public class PP20xPluginTexts : PluginTextsBase<PP20xDeviceModelBase>
    {
        public PP20xPluginTexts()
        {
        }
    }
}
