/*
 * Defines the device page for conductivity devices on top of DevicePageBase typed on
 * ConductivityDeviceModelBase. The constructor only forwards the conductivity-filtered device
 * model manager, core services and text provider to the base, and the page exposes a video link id
 * through IHaveVideoLink.
 */
using Autofac;
using Ralrarex.Common;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using Ralrarex.Common.Services.Measurement;
using Ralrarex.Common.Utils.Attributes;

namespace Ralrarex.Plugins.Sensors.Conductivity.Pages;

public class DevicePage : DevicePageBase<ConductivityDeviceModelBase>, IHaveVideoLink
{
	/// <summary>
	/// Default display name; the setter is protected so derived types can replace it.
	/// </summary>
	public override string PageDisplayName { get; protected set; } = "PAC";	

	public DevicePage(						
		[DecoratorKeyFilter(MeasurementType.Conductivity)]IDeviceModelManager deviceModelManager,
		ICoreServices coreServices,
		IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
	{
	}	

	public string VideoLinkId { get { return ""; } }
}
