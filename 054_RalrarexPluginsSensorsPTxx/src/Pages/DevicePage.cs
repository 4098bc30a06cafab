/*
 * Defines the PTxx device page, labelled "PT", which passes its services on to the base page.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.PTxx.Pages
{
	public class DevicePage : DevicePageBase<PTxxDeviceModelBase>, IHaveVideoLink
	{
		/// <summary>
		/// The fixed tab or page label.
		/// </summary>
		public override string PageDisplayName { get; protected set; } = "PT";

		public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
			: base(deviceModelManager, coreServices, textProvider)
		{
		}

		/// <summary>
		/// Returns an empty identifier as the IHaveVideoLink member.
		/// </summary>
		public string VideoLinkId => "";
	}
}
