/*
 * Builds the linearisation table settings group for FlexTop2203 devices inside a
 * LinearisationTableDocViewModel. It reads the input signal, table enable and table length
 * parameters. It rebuilds its components as the base settings plus a "Number of inputs" field that
 * shows only while the table is enabled.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.LinearisationTable;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Groups;

public class LinearisationTableGroupViewModel
	: LinearisationTableGroupViewModelBase<FlexTop2203DeviceModel>
{
	public LinearisationTableGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
	{
	}

	public override bool IsGroupAssociatedWith(IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
	{
		// Association depends only on the doc type; the item is not inspected.
		return doc is LinearisationTableDocViewModel;
	}

	protected override void SetupRelevantParameterCollection()
	{
		List<IDeviceParameter> parameters = new()
		{
			DeviceModel.GetParameter<InputSignalParameter>(),
			DeviceModel.GetParameter<ILinearizationTableEnableParameter>(),
			DeviceModel.GetParameter<TableLengthParameter>(),
		};
		_parameterCollection = new ParameterCollection(parameters);
	}

	protected override void InitializeComponents()
	{
		// Existing containers and components are disposed first, so running initialisation again
		// does not stack duplicates.
		DisposeDeviceGroupContainersAndComponents();
		AddSettingsSection();
	}

	protected override void AddSettingsSection()
	{
		// The base settings are added first, so the number of inputs field follows them.
		base.AddSettingsSection();
		// The field is visible only while the table enable parameter is true.
		BoolVisibilityCondition tableEnableVisibility = new(DeviceModel.GetParameter<ILinearizationTableEnableParameter>(), true);
		AddComponent(new DeviceGroupTextAndTextBoxViewModel("Number of inputs", DeviceModel.GetParameter<TableLengthParameter>()))
			.AddVisibilityCondition(tableEnableVisibility);
	}
}
