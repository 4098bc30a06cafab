/*
 * Supplies plugin texts through PluginTextsBase with the OM60 model base, adding no members.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.OM60
{
    public class OM60PluginTexts : PluginTextsBase<OM60DeviceModelBase>
    {
    }
}
