/*
 * Linearisation table group for the DFON device, tied only to LinearisationTableDocViewModel.
 * SetupRelevantParameterCollection registers the table enable and table length parameters and the
 * input current minimum and maximum. AddSettingsSection builds the base settings first and then,
 * when the device has a table length parameter, adds a "Number of inputs" text box bound to it.
 * That text box is visible only while the enable parameter is true.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.LinearisationTable;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Plugins.Sensors.DFON.Docs.Parametrization;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.LinearisationTable;

public class LinearisationTableGroupViewModel : LinearisationTableGroupViewModelBase<DfonDeviceModelBase>
{
    public LinearisationTableGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is LinearisationTableDocViewModel;
    }

    protected override void SetupRelevantParameterCollection()
    {
        // The local list is wrapped in a new ParameterCollection below, replacing whatever the
        // field held before.
        List<IDeviceParameter> relevantParameterCollection = new List<IDeviceParameter>()
        {
            DeviceModel.GetParameter<ILinearizationTableEnableParameter>(),
            DeviceModel.GetParameter<ILinearisationTableLengthParameter>(),
            DeviceModel.GetParameter<InputCurrentMinParameter>(),
            DeviceModel.GetParameter<InputCurrentMaxParameter>(),
        };

        _parameterCollection = new ParameterCollection(relevantParameterCollection);
    }

    protected override void AddSettingsSection()
    {
        // The base settings are built before the extra component is added.
        base.AddSettingsSection();

        // This component should be shown only if linearisation is turned on
        if (DeviceModel.HasParameter<ILinearisationTableLengthParameter>())
        {
            // Inside the HasParameter guard, so GetParameter for the length is called only on
            // devices that define it; without it no component is created.
            DeviceGroupTextAndTextBoxViewModel numberOfInputsComponent = AddComponent(
                new DeviceGroupTextAndTextBoxViewModel($"Number of inputs", 
                DeviceModel.GetParameter<ILinearisationTableLengthParameter>()));

            // Visibility follows the enable parameter being true: when it is false the text box is
            // hidden, though the length parameter stays in the relevant collection.
            BoolVisibilityCondition visibilityCondition =
                new BoolVisibilityCondition(DeviceModel.GetParameter<ILinearizationTableEnableParameter>(), true);

            numberOfInputsComponent.AddVisibilityCondition(visibilityCondition);
        }
    }
}
