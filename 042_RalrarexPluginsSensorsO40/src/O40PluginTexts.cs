using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.O40
{
    /// <inheritdoc />
    public class O40PluginTexts : PluginTextsBase<O40DeviceModelBase>
    {
    }
}
