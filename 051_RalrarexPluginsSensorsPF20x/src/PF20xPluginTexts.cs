namespace Ralrarex.Plugins.Sensors.PF20x
{
    using Ralrarex.Common.PluginInterfaces.Texts;

    /// <inheritdoc />
    public class PF20xPluginTexts : PluginTextsBase<PF20xDeviceModelBase>
    {
    }
}
