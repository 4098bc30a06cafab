/*
 * Plugin texts. All behaviour comes from the generic base, bound to this plugin's device model
 * base type.
 */
namespace Ralrarex.Plugins.Sensors.AxMvp
{
    using Ralrarex.Common.PluginInterfaces.Texts;

    public class AxMvpPluginTexts : PluginTextsBase<AxMvpDeviceModelBase>
    {
    }
}
