/*
 * Defines the analog output group for conductivity devices, shown on the alternative pane. The
 * group attaches to any conductivity device document and fills itself with two signal rows, one
 * for output current tied to concentration and one for output current tied to temperature.
 */
using Autofac;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

using Ralrarex.Plugins.Sensors.Conductivity.Signals;
using Ralrarex.Common.Services.Measurement;
using Ralrarex.Common.Utils.Attributes;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.RightPane;

public class AnalogOutputGroupViewModel : ConductivityGroupViewModelBase
{
	public AnalogOutputGroupViewModel([DecoratorKeyFilter(MeasurementType.Conductivity)] IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
		: base(deviceModelManager)
	{
	}

	public override string DisplayName => GroupTitles.AnalogOutput;
	public override bool IsOnAlternativePane => true;
	/// <summary>
	/// The measurement group on the same alternative pane uses 0; these two indices set their
	/// relative position.
	/// </summary>
	public override int SortingIndex => 2;	

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		// Only the document's type decides association; the item argument is not consulted.
		return doc is DeviceDocBaseViewModel<ConductivityDeviceModelBase>;
	}

	protected override void InitializeDeviceGroupComponents()
	{
		// Each row wraps a signal looked up by interface on the device model; they are added
		// concentration first, then temperature.
		AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<IOutputCurrentConductivityConcentrationSignal>(), true));
		AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<IOutputCurrentTemperatureSignal>(), true));
	}
}
