/*
 * Defines the sensor-info group for CPX documents: it builds two sections of display components
 * from device-model parameters and hands a separate parameter list to the base class as the
 * group's relevant collection. InitializeComponents and SetupRelevantParameterCollection both read
 * DeviceModel. The collection also carries the range and decimals parameters, which no component
 * here shows.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Docs;
using PressureUnitParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters.PressureUnitParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Groups.LeftPane;

public class IdentificationGroupViewModel : ShowWhenAllReadGroupViewModelBase<CpxDeviceModel>
{
	/// <summary>
	/// Ordering key for the group; this group uses 0 and the Switch1 group uses 1.
	/// </summary>
	public override string DisplayName => GroupTitles.SensorInfo;
	public override int SortingIndex => 0;

	public IdentificationGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
	{}

	/// <summary>
	/// The item argument is ignored, so any document deriving from Docs.DocViewModelBase gets this
	/// group whatever item is selected.
	/// </summary>
	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		return doc is Docs.DocViewModelBase;
	}

	protected override void InitializeComponents()
	{
		// The tag gets a text box while the serial number gets a text block.
		DeviceGroupSectionViewModel section = AddSection(new DeviceGroupSectionViewModel("Identification"));
		section.AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel(
			DeviceModel.GetParameter<SerialNumberParameter>()));

		section.AddComponent(
			new DeviceGroupTextAndTextBoxViewModel(
				DeviceModel.GetParameter<TagParameter>()));

		DeviceGroupSectionViewModel section2 = AddSection(new DeviceGroupSectionViewModel("Device info"));
		section2.AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
			DeviceModel.GetParameter<PressureUnitParameter>()));

		section2.AddComponent(
			new DeviceGroupTextAndTextBlockParameterStringViewModel(
				DeviceModel.GetParameter<SensorTypeCalculatedStringParameter>()));
	}

	protected override void SetupRelevantParameterCollection()
	{
		var paramList = new List<IDeviceParameter>
	{
		DeviceModel.GetParameter<SerialNumberParameter>(),
		DeviceModel.GetParameter<TagParameter>(),
		DeviceModel.GetParameter<PressureUnitParameter>(),
		DeviceModel.GetParameter<LowerPressureRangeParameter>(),
		DeviceModel.GetParameter<UpperPressureRangeParameter>(),
		DeviceModel.GetParameter<NumberOfDecimalsParameter>(),
	};
		// Every parameter is looked up from the same DeviceModel, and a new ParameterCollection
		// replaces whatever the field held before.
		_parameterCollection = new ParameterCollection(paramList);
	}
}
