/*
 * Supplies the sidebar title for a sensor, choosing an EB200, EB200E or EB260 label from its
 * IO-Link device ID.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.EBxxx
{
	public class EBxxxPluginTexts : PluginTextsBase<EBxxxDeviceModelBase>
	{
		public override string GetSidebarTitle(ISensor sensor)
		{
			// Sensors that are not the concrete IoLinkSensor type, and any unlisted device ID,
			// fall back to the EB200 label.
			if (sensor is not IoLinkSensor ioLinkSensor)
			{
				return "EB200 Add-on";
			}
			return ioLinkSensor.DeviceId switch
			{
				40001 => "EB200E Add-on",
				40003 => "EB200 Add-on",
				40005 => "EB260 Add-on",
				40007 => "EB260 Add-on",
				40009 => "EB200 Add-on",
				40010 => "EB200 Add-on",
				40011 => "EB260 Add-on",
				40013 => "EB260 Add-on",
				_ => "EB200 Add-on",
			};
		}
	}
}
