/*
 * Supplies plugin texts keyed to the H501xx device model base.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.H501xx
{
    public class H501xxPluginTexts : PluginTextsBase<H501xxDeviceModelBase>
    {
    }
}
