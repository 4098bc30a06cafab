/*
 * Supplies plugin texts through the shared base, keyed to PADxxDeviceModelBase.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.PADxx
{
    public class PADxxPluginTexts : PluginTextsBase<PADxxDeviceModelBase> { }
}
