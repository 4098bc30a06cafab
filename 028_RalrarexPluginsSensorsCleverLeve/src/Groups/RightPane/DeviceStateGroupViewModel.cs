/*
 * Builds the condition-data group on the alternative pane for CleverLevel devices reached through
 * a FlexCom sensor. The group applies only when the item wraps a FlexComSensor and the document is
 * a CleverLevel device document. When it applies, its one component shows the device-state
 * parameter as text, and nothing is added if the device model lacks that parameter.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using System.Windows;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Visuals;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.RightPane;

public class DeviceStateGroupViewModel : DeviceGroupBaseViewModel<CleverLevelFlexDeviceModelBase>
{
    public DeviceStateGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.ConditionData;

    /// <summary>
    /// Shares the title and sorting index 2 with the ConfigBus state group, so which one appears is
    /// decided only by the sensor type check in IsGroupAssociatedWith.
    /// </summary>
    public override int SortingIndex => 2;

    public override bool IsOnAlternativePane => true;

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	    => item.ItemModel is FlexComSensor && doc is DeviceDocBaseViewModel<CleverLevelDeviceModelBase>;

	protected override void InitializeDeviceGroupComponents()
    {
        if (DeviceModel.HasParameter<IDeviceStateParameter>())
            AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
                DeviceModel.GetParameter<IDeviceStateParameter>()));
    }
}
