/*
 * Builds the parameter group titled by GroupTitles.DigitalInput, shown with the input/output
 * monitoring and parametrization documents, as rows that pair a device parameter's label with an
 * editor. InitializeDeviceGroupComponents adds a temperature source selector, a fixed temperature
 * box tied to that selector's Fixed state, and any of five optional parameters the device model
 * reports having. It then calls AddTemperatureCompensationSection, which adds compensation
 * sections only when the device model carries the PACxx or AFIx addition. AFIx also adds ranges 3
 * and 4 and a measurement range selector in every range section.
 * AddTemperatureCompensationComponents fills each range section from one shared pair of
 * standard/advanced mode conditions.
 */
using Autofac;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Parametrization;

public class InputGroupViewModel : ConductivityGroupViewModelBase
{
    public InputGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.DigitalInput;

    /// <summary>
    /// Returns 2; the media group in this plugin returns 5.
    /// </summary>
    public override int SortingIndex => 2;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Only these two document types get this group; the item argument is not consulted, so
        // every item in those documents is treated alike.
        return doc is InputOutputMonitoringDocViewModel or InputOutputParametrizationDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Kept in a variable because it feeds the combo box and also drives the visibility
        // condition for the fixed temperature row.
        var temperatureSourceParameter = DeviceModel.GetParameter<ITemperatureSourceParameter>();
        AddComponent<DeviceGroupTextAndComboBoxViewModel>(new DeviceGroupTextAndComboBoxViewModel(temperatureSourceParameter));

        // The fixed temperature row gets this condition, which is built on the source parameter's
        // Fixed state.
        var temperatureSourceFixedCondition = new StateVisibilityCondition(temperatureSourceParameter, TemperatureSourceParameter.States.Fixed);
        // Unlike the rows below, no HasParameter check guards this parameter or the temperature
        // source parameter above.
        AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IFixedTemperatureParameter>()))
            .AddVisibilityCondition(temperatureSourceFixedCondition);

        // Each of the next five rows is added only when the device model declares that parameter,
        // so a device without one simply has no row for it.
        if (DeviceModel.HasParameter<IDampingTimeConductivityParameter>())
        {
            AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDampingTimeConductivityParameter>()));
        }

        if (DeviceModel.HasParameter<IDampingTimeTemperatureParameter>())
        {
            AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDampingTimeTemperatureParameter>()));
        }

        if (DeviceModel.HasParameter<IConductivityOffsetParameter>())
        {
            AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IConductivityOffsetParameter>()));
        }

        if (DeviceModel.HasParameter<ITemperatureOffsetParameter>())
        {
            AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ITemperatureOffsetParameter>()));
        }

        if (DeviceModel.HasParameter<IInstallationFactorParameter>())
        {
            AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IInstallationFactorParameter>()));
        }

        // Runs last, after all the plain parameter rows have been added.
        AddTemperatureCompensationSection();
    }

    private void AddTemperatureCompensationSection()
    {
        // The PACxx flag only takes part in the early return below; the AFIx flag also decides on
        // ranges 3 and 4 and on the measurement range rows.
        bool hasPacxxAddition = DeviceModel.HasAddition<Plugins.Sensors.Conductivity.DeviceModelAdditions.PACxxTemperatureCompensationAddition>();
        bool hasAfixAddition = DeviceModel.HasAddition<Plugins.Sensors.Conductivity.DeviceModelAdditions.AFIxTemperatureCompensationAddition>();

        // With neither addition the group ends after the plain rows. Example: a PACxx-only device
        // gets the general section, range selection, and ranges 1 and 2 without measurement range
        // selectors.
        if (!hasPacxxAddition && !hasAfixAddition)
        {
            return;
        }

        // Section titles in this method are literal strings, not GroupTitles entries.
        AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Temperature compensation general"))
            .AddComponent<DeviceGroupTextAndComboBoxViewModel>(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IAdvancedModeParameter>())); // Advanced mode selection always visible when any temperature compensation

        // The force selection range parameter's states Range1 to Range4 are passed to
        // GetRangeVisCondition for the four range sections below.
        AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range selection"))
            .AddComponent<DeviceGroupTextAndComboBoxViewModel>(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IForceSelectionRangeParameter>()));

        // Fetched again to build the mode conditions: standard mode means the parameter is in its
        // Disable state, and advanced mode is the inverse of that condition.
        var advancedModeParameter = DeviceModel.GetParameter<IAdvancedModeParameter>();
        var standardModeVisCondition = new StateVisibilityCondition(advancedModeParameter, AdvancedModeParameter.States.Disable);
        var advancedModeVisCondition = new InvertedVisibilityCondition(standardModeVisCondition);

        // Each range section carries its own range condition, while the rows inside it carry the
        // mode conditions.
        var section1 = AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Temperature compensation range 1"))
            .WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range1));

        // For ranges 1 and 2 the measurement range parameter is requested only with AFIx; null
        // makes AddTemperatureCompensationComponents skip that combo box.
        AddTemperatureCompensationComponents(
            section1,
            standardModeVisCondition,
            advancedModeVisCondition,
            DeviceModel.GetParameter<ITemperatureCompensationRange1Parameter>(),
            DeviceModel.GetParameter<IAdvancedTemperatureCompensationRange1Parameter>(),
            DeviceModel.GetParameter<IAdvancedTemperatureCompensationRange1TargetTemperatureParameter>(),
            hasAfixAddition ? DeviceModel.GetParameter<ITemperatureCompensationMeasurementRangeRange1Parameter>() : null);

        var section2 = AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Temperature compensation range 2"))
            .WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range2));

        AddTemperatureCompensationComponents(
            section2,
            standardModeVisCondition,
            advancedModeVisCondition,
            DeviceModel.GetParameter<ITemperatureCompensationRange2Parameter>(),
            DeviceModel.GetParameter<IAdvancedTemperatureCompensationRange2Parameter>(),
            DeviceModel.GetParameter<IAdvancedTemperatureCompensationRange2TargetTemperatureParameter>(),
            hasAfixAddition ? DeviceModel.GetParameter<ITemperatureCompensationMeasurementRangeRange2Parameter>() : null);

        // Ranges 3 and 4 are added only with the AFIx addition, so a PACxx-only device stops after
        // range 2.
        if (!hasAfixAddition)
        {
            return;
        }

        var section3 = AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Temperature compensation range 3"))
            .WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range3));

        // Ranges 3 and 4 always pass their measurement range parameter, because reaching this
        // point means AFIx is present.
        AddTemperatureCompensationComponents(
            section3,
            standardModeVisCondition,
            advancedModeVisCondition,
            DeviceModel.GetParameter<ITemperatureCompensationRange3Parameter>(),
            DeviceModel.GetParameter<IAdvancedTemperatureCompensationRange3Parameter>(),
            DeviceModel.GetParameter<IAdvancedTemperatureCompensationRange3TargetTemperatureParameter>(),
            DeviceModel.GetParameter<ITemperatureCompensationMeasurementRangeRange3Parameter>());

        var section4 = AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Temperature compensation range 4"))
            .WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range4));

        AddTemperatureCompensationComponents(
            section4,
            standardModeVisCondition,
            advancedModeVisCondition,
            DeviceModel.GetParameter<ITemperatureCompensationRange4Parameter>(),
            DeviceModel.GetParameter<IAdvancedTemperatureCompensationRange4Parameter>(),
            DeviceModel.GetParameter<IAdvancedTemperatureCompensationRange4TargetTemperatureParameter>(),
            DeviceModel.GetParameter<ITemperatureCompensationMeasurementRangeRange4Parameter>());
    }

    /// <summary>
    /// Adds one range's rows to the given section: the standard coefficient under the standard mode
    /// condition, the advanced coefficient and target temperature under the advanced mode
    /// condition, and the measurement range selector when that parameter is given. Only
    /// measurementRangeParameter is tested for null here; the other parameters go straight into
    /// text box rows.
    /// </summary>
    private void AddTemperatureCompensationComponents(
        DeviceGroupSectionViewModel container,
        IVisibilityCondition standardModeVisCondition,
        IVisibilityCondition advancedModeVisCondition,
        Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float.IFloatParameter? tempCompensationParameter,
        Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float.IFloatParameter? advancedTempCompensationParameter,
        Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.ILongParameter? targetTempParameter,
        Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.ILongParameter? measurementRangeParameter)
    {
        // The same condition instances are passed for every range section, so all sections switch
        // between standard and advanced rows on the same advanced mode parameter.
        container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(tempCompensationParameter))
            .AddVisibilityCondition(standardModeVisCondition);

        container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(advancedTempCompensationParameter))
            .AddVisibilityCondition(advancedModeVisCondition);

        container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(targetTempParameter))
            .AddVisibilityCondition(advancedModeVisCondition);

        // Null is what the callers pass for ranges 1 and 2 without AFIx, so those sections end
        // after the three coefficient rows.
        if (measurementRangeParameter != null)
        {
            container.AddComponent<DeviceGroupTextAndComboBoxViewModel>(new DeviceGroupTextAndComboBoxViewModel(measurementRangeParameter));
        }
    }
}
