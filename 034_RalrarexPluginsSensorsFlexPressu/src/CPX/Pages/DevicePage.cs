/*
 * Declares the CPX device page; it passes its services to the generic page base and only fixes the
 * page name.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Pages;

public class DevicePage : Visuals.SensorPlugin.DevicePageBase<CpxDeviceModel>
{
	/// <summary>
	/// The setter is protected, so derived code can replace the name.
	/// </summary>
	public override string PageDisplayName { get; protected set; } = "CPX";
	public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(deviceModelManager, coreServices, textProvider)
	{}
}
