/*
 * Defines the Clever Level device page, which carries a video link id on top of the base page
 * behaviour. When asked whether it belongs to an item, it looks up the device model of a FlexCom
 * sensor and clears the video link for two model families, then leaves the actual decision to the
 * base class. The link id is never restored, so once cleared it stays empty for this page instance
 * even if a later item is a different model.
 */
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin;
using System.Windows.Controls;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Plugins.Sensors.CleverLevel.Groups;
using Ralrarex.Plugins.Sensors.CleverLevel.Help;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Pages;

public class DevicePage : DevicePageBase<CleverLevelDeviceModelBase>, IHaveVideoLink
{
	private readonly IDeviceModelManager _deviceModelManager;

	public override string PageDisplayName { get; protected set; } = "Clever Level";
	public string VideoLinkId { get; private set; } = "CLEVERLEVEL_INTRO_VIDEO";

	public DevicePage(IDeviceModelManager deviceModelManager, Common.Interfaces.ICoreServices coreServices,
		IPluginTextProvider textProvider)
		: base(deviceModelManager, coreServices, textProvider)
	{
		// Kept for the device model lookup in IsAssociatedWithItem.
		_deviceModelManager = deviceModelManager;
	}

	public override bool IsAssociatedWithItem(IItemModelContainer item)
	{
		if (item.ItemModel is FlexComSensor flexSensor)
		{
			var deviceModel = _deviceModelManager.GetDeviceModelFor(flexSensor);
			// The or pattern matches either type, including any subclass of each.
			if (deviceModel is CleverLevelFlexDeviceModelLxFSBase or CleverLevelFlexDeviceModel3014)
			{
				//Disable video link or currently no clue which link to use.
				VideoLinkId = string.Empty;
			}
		}

		return base.IsAssociatedWithItem(item);
	}
}
