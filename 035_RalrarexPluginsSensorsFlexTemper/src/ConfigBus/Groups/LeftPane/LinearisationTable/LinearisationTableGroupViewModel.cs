/*
 * Builds the left-pane settings group for the linearisation table document. It declares the
 * parameters the group depends on and adds a "Number of inputs" text box for each table-length
 * parameter the device model has. Each box is visible only while the linearisation table is
 * enabled and the sensor type class matches its table: the mV length under Mv and the resistance
 * length under Ohm. InitializeComponents clears existing containers and components, then runs
 * AddSettingsSection, which adds the base section before these boxes.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;
using Ralrarex.Visuals.SensorPlugin.Groups.LinearisationTable;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Enum = System.Enum;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Groups.LeftPane.LinearisationTable;

public class LinearisationTableGroupViewModel : LinearisationTableGroupViewModelBase<FlexTopConfigBusDeviceModel>
{
    public LinearisationTableGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    /// <summary>
    /// The group attaches only to a LinearisationTableDocViewModel; the item argument is not
    /// consulted.
    /// </summary>
    public override bool IsGroupAssociatedWith(
        IItemModelContainer item,
        IDocViewModel doc)
    {
        return doc is LinearisationTableDocViewModel;
    }

    protected override void SetupRelevantParameterCollection()
    {
        // Collects the enable flag and the sensor type class, both table lengths, and the lower
        // and upper range values for output temperature, mV input and resistance lookup.
        var list = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<ISensorTypeClassParameter>(),
            DeviceModel.GetParameter<ILinearizationTableEnableParameter>(),
            DeviceModel.GetParameter<IMvLinearisationTableLengthParameter>(),
            DeviceModel.GetParameter<ILookUpTableResistanceLengthParameter>(),
            DeviceModel.GetParameter<IOutputTemperatureLrvParameter>(),
            DeviceModel.GetParameter<IOutputTemperatureUrvParameter>(),
            DeviceModel.GetParameter<IMvInputTemperatureLrvParameter>(),
            DeviceModel.GetParameter<IMvInputTemperatureUrvParameter>(),
            DeviceModel.GetParameter<ILookUpResistanceLrvParameter>(),
            DeviceModel.GetParameter<ILookUpResistanceUrvParameter>(),
        };
        
        // Stored in the base class field _parameterCollection.
        _parameterCollection = new ParameterCollection(list);
    }

    protected override void InitializeComponents()
    {
        // Disposing first means repeated initialisation replaces the components instead of
        // appending a second set.
        DisposeDeviceGroupContainersAndComponents();
        AddSettingsSection();
    }

    protected override void AddSettingsSection()
    {
        base.AddSettingsSection();

        // The box is added only when the device model exposes the mV length parameter.
        if (DeviceModel.HasParameter<IMvLinearisationTableLengthParameter>())
        {
            var addComponent = AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    "Number of inputs",
                    DeviceModel.GetParameter<IMvLinearisationTableLengthParameter>()
                )
            );
            // The first part of the condition requires the table enable flag to be true.
            var linearisationTableVisCondition = new BoolVisibilityCondition(
                DeviceModel.GetParameter<ILinearizationTableEnableParameter>(),
                true
            );

            var sensorTypeVisCondition = new StateVisibilityCondition(
                DeviceModel.GetParameter<ISensorTypeClassParameter>(),
                SensorTypeClassParameter.States.Mv
            );

            // With And, both parts must hold. For example, enable true with sensor type Ohm hides
            // this box, while enable true with Mv shows it.
            var combinedVisCondition = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                linearisationTableVisCondition,
                sensorTypeVisCondition
            );
            addComponent.AddVisibilityCondition(combinedVisCondition);
        }

        // Same label as the mV box, but this one is driven by the resistance lookup length. The
        // sensor type condition keeps the two boxes from showing together.
        if (DeviceModel.HasParameter<ILookUpTableResistanceLengthParameter>())
        {
            var addComponent = AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    "Number of inputs",
                    DeviceModel.GetParameter<ILookUpTableResistanceLengthParameter>()
                )
            );
            var linearisationTableVisCondition = new BoolVisibilityCondition(
                DeviceModel.GetParameter<ILinearizationTableEnableParameter>(),
                true
            );


            // This condition takes a list of states; here both entries are Ohm.
            var sensorTypeVisCondition = new StateVisibilityCondition(
                DeviceModel.GetParameter<ISensorTypeClassParameter>(),
                new List<Enum>
                {
                    SensorTypeClassParameter.States.Ohm,
                    SensorTypeClassParameter.States.Ohm
                }
            );

            var combinedVisCondition = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                linearisationTableVisCondition,
                sensorTypeVisCondition
            );
            // Combines the same enable flag with the Ohm sensor-type check, so the box shows only
            // when both hold.
            addComponent.AddVisibilityCondition(combinedVisCondition);
        }
    }
}
