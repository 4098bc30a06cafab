/*
 * Supplies plugin texts for OE40 device models entirely through PluginTextsBase, because the
 * constructor adds nothing.
 */
using Ralrarex.Common.PluginInterfaces.Texts;
using System.CodeDom.Compiler;

namespace Ralrarex.Plugins.Sensors.OE40
{
    public class OE40PluginTexts : PluginTextsBase<OE40DeviceModelBase>
    {
        #region Construction

        public OE40PluginTexts()
        {

        }

        #endregion
    }
}
