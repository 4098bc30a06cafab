/*
 * Defines the measurement group for conductivity devices on the alternative pane at sort index 0.
 * It attaches to any conductivity device document and holds a single component built from the
 * current device model.
 */
using Autofac;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Groups.RightPane.MeasurementValue;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Common.Services.Measurement;
using Ralrarex.Common.Utils.Attributes;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.RightPane;

public class MeasurementGroupViewModel : ConductivityGroupViewModelBase
{
	public MeasurementGroupViewModel(
		[DecoratorKeyFilter(MeasurementType.Conductivity)] IDeviceModelManager deviceModelManager,
		IHelpTipServiceAllocator helpTipServiceAllocator)
		: base(deviceModelManager)
	{
	}

	public override string DisplayName => GroupTitles.Measurement;
	public override int SortingIndex => 0;
	public override bool IsOnAlternativePane => true;

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		// Association depends only on the document type, so item has no effect here.
		return doc is DeviceDocBaseViewModel<ConductivityDeviceModelBase>;
	}

	protected override void InitializeDeviceGroupComponents()
	{
		// The whole device model is passed in, rather than a single signal as in the analog output
		// group.
		AddComponent(new MeasurementValuesViewModel(DeviceModel));
	}
}
