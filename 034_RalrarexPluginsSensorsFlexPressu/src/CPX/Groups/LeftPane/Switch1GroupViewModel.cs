/*
 * Builds the group for switch point 1 of a CPX device. It adds four components straight to the
 * group with no sections: high and low pressure, relay mode and time delay. Besides those four
 * parameters, the relevant collection lists the unit, range and decimals parameters. The unit and
 * decimals ones are the unit and factor providers named in the SP1 pressure builders.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using PressureUnitParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters.PressureUnitParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Groups.LeftPane;

public class Switch1GroupViewModel : ShowWhenAllReadGroupViewModelBase<CpxDeviceModel>
{
	public override string DisplayName => GroupTitles.Switch1;
	public override int SortingIndex => 1;

	public Switch1GroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
	{}

	/// <summary>
	/// As in the identification group, the item is ignored and only the document type decides.
	/// </summary>
	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		return doc is Docs.DocViewModelBase;
	}

	protected override void InitializeComponents()
	{
		AddComponent(
			new DeviceGroupTextAndTextBoxViewModel(
				DeviceModel.GetParameter<SP1HighPressureParameter>()));

		AddComponent(
			new DeviceGroupTextAndTextBoxViewModel(
				DeviceModel.GetParameter<SP1LowPressureParameter>()));

		// Relay and time delay are built WithStates, so they get combo boxes, while the two
		// pressures get text boxes.
		AddComponent(
			new DeviceGroupTextAndComboBoxViewModel(
				DeviceModel.GetParameter<SP1RelayParameter>()));

		AddComponent(
			new DeviceGroupTextAndComboBoxViewModel(
				DeviceModel.GetParameter<SP1TimeDelayParameter>()));
	}

	protected override void SetupRelevantParameterCollection()
	{
		var paramList = new List<IDeviceParameter>
	{
		DeviceModel.GetParameter<PressureUnitParameter>(),
		DeviceModel.GetParameter<LowerPressureRangeParameter>(),
		DeviceModel.GetParameter<UpperPressureRangeParameter>(),
		DeviceModel.GetParameter<SP1HighPressureParameter>(),
		DeviceModel.GetParameter<SP1LowPressureParameter>(),
		DeviceModel.GetParameter<SP1RelayParameter>(),
		DeviceModel.GetParameter<SP1TimeDelayParameter>(),
		DeviceModel.GetParameter<NumberOfDecimalsParameter>(),
	};
		// A new collection is created on each call, replacing the previous one.
		_parameterCollection = new ParameterCollection(paramList);
	}
}
