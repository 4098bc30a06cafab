/*
 * Supplies the plugin's text overrides; the sidebar title is a fixed string that ignores the
 * sensor passed in.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.EBxxx
{
    public class EbxxxPluginTexts : PluginTextsBase<EBxxxDeviceModelBase>
    {
        public override string GetSidebarTitle(ISensor sensor)
        {
            return "EB200E Add-on";
        }
    }
}
