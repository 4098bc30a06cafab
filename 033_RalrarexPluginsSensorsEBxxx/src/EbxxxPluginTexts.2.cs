using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.EBxxx
{
    public class EbxxxPluginTexts : PluginTextsBase<EBxxxDeviceModelBase>
    {
        /// <summary>
        /// Returns the same title for every sensor, whatever is passed in.
        /// </summary>
        public override string GetSidebarTitle(IIoLinkSensor sensor)
        {
            return "EB200E Add-on";
        }
    }
}
