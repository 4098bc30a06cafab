/*
 * Supplies the plugin texts for HOGxxx device models; the sidebar title is a fixed string whatever
 * the sensor.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.HOGxxx
{
    public class HOGxxxPluginTexts : PluginTextsBase<HOGxxxDeviceModelBase>
    {
        public override string GetSidebarTitle(ISensor sensor)
        {
            return "HOG Add-on";
        }
    }
}
