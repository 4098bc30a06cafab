/*
 * Lays out the switch window thresholds shared by both switch channel groups. Each derived group
 * passes in its own source parameter and a window parameter collection whose entries are read by
 * index. Which layout is used depends on the switch addition present on the device model. Every
 * section and row gets a visibility condition tied to the source state, and the range sections
 * also depend on a range condition. As a result, only the thresholds for the active source and
 * range are shown.
 */
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Parametrization;

public abstract class SwitchConfigurationGroupViewModelBase : ConductivityGroupViewModelBase
{
    protected SwitchConfigurationGroupViewModelBase(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    /// <summary>
    /// Checks PACxxSwitchAddition first and returns after using it, so a model with both additions
    /// gets only the PACxx layout. A model with neither gets no window components at all.
    /// </summary>
    protected void AddWindowComponents(ILongParameter sscSourceParameter, ParameterCollection sscWindowParameterCollection)
    {
        if (DeviceModel.HasAddition<PACxxSwitchAddition>())
        {
            AddPACxxWindowComponents(sscSourceParameter, sscWindowParameterCollection);
            return;
        }

        if (DeviceModel.HasAddition<AFIxSwitchAddition>())
        {
            AddAFIxWindowComponents(sscSourceParameter, sscWindowParameterCollection);
        }
    }

    /// <summary>
    /// The PACxx layout keeps conductivity and concentration apart. Each has two ranges, so four
    /// sections cover indices 0–2, 3–5, 6–8 and 9–11, and temperature uses 12, 13 and 14.
    /// </summary>
    private void AddPACxxWindowComponents(ILongParameter sscSourceParameter, ParameterCollection sscWindowParameterCollection)
    {
        var conductivityVisibilityCondition = new StateVisibilityCondition(sscSourceParameter, SscConductivitySourceParameterBase.ConductivityStates.Conductivity);
        var concentrationVisibilityCondition = new StateVisibilityCondition(sscSourceParameter, SscConductivitySourceParameterBase.ConductivityStates.Concentration);
        var temperatureVisibilityCondition = new StateVisibilityCondition(sscSourceParameter, SscConductivitySourceParameterBase.ConductivityStates.Temperature);

        var rangeSelectionGroup = AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range selection"));
        // The range selector is shown when the source is either conductivity or concentration, and
        // is hidden for temperature.
        rangeSelectionGroup.VisibilityCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.Or, conductivityVisibilityCondition, concentrationVisibilityCondition);
        rangeSelectionGroup.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IForceSelectionRangeParameter>()));
            
        // Each range condition comes from GetRangeVisCondition and is later ANDed with a source
        // condition. A section therefore needs both the right source and the right range.
        var range1VisibilityCondition = GetRangeVisCondition(ForceSelectionRangeParameter.States.Range1);
        var range2VisibilityCondition = GetRangeVisCondition(ForceSelectionRangeParameter.States.Range2);
            
        // Example: source set to Conductivity with Range1 selected shows only this section
        // (indices 0 to 2). Switching the range to Range2 hides it and shows the 3 to 5 section
        // instead.
        AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range 1"))
            .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, conductivityVisibilityCondition, range1VisibilityCondition)
            .AddTextBoxesForNumericParameters(sscWindowParameterCollection, 0, 2);
            
        AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range 2"))
            .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, conductivityVisibilityCondition, range2VisibilityCondition)
            .AddTextBoxesForNumericParameters(sscWindowParameterCollection, 3, 5);
            
        // This reuses the title "Range 1", but it requires the Concentration state instead of
        // Conductivity. Since the source holds one state at a time, it never appears alongside the
        // conductivity "Range 1" section.
        AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range 1"))
            .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, concentrationVisibilityCondition, range1VisibilityCondition)
            .AddTextBoxesForNumericParameters(sscWindowParameterCollection, 6, 8);
            
        AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range 2"))
            .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, concentrationVisibilityCondition, range2VisibilityCondition)
            .AddTextBoxesForNumericParameters(sscWindowParameterCollection, 9, 11);
            
        // The temperature thresholds are added directly to the group rather than into a section.
        // Each row gets its own temperature condition, so all three appear only when the source is
        // Temperature.
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(sscWindowParameterCollection.GetParameter<INumericParameter>(12)))
            .AddVisibilityCondition(temperatureVisibilityCondition);
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(sscWindowParameterCollection.GetParameter<INumericParameter>(13)))
            .AddVisibilityCondition(temperatureVisibilityCondition);
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(sscWindowParameterCollection.GetParameter<INumericParameter>(14)))
            .AddVisibilityCondition(temperatureVisibilityCondition);
    }

    /// <summary>
    /// The AFIx layout uses a single ConductivityOrConcentration source state instead of separate
    /// ones, with four ranges in place of two. The same index blocks 0–2, 3–5, 6–8 and 9–11 are
    /// spread over four range sections, and 12 to 14 stay for temperature.
    /// </summary>
    private void AddAFIxWindowComponents(ILongParameter sscSourceParameter, ParameterCollection sscWindowParameterCollection)
    {
        var conductivityOrConcentrationVisibilityCondition = new StateVisibilityCondition(sscSourceParameter, SscConductivitySourceParameterBase.ConductivityStates.ConductivityOrConcentration);
        var temperatureVisibilityCondition = new StateVisibilityCondition(sscSourceParameter, SscConductivitySourceParameterBase.ConductivityStates.Temperature);

        var rangeSelectionGroup = AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range selection"));
        // Unlike the PACxx case, no OR combination is needed, because one source state already
        // covers both measurement types.
        rangeSelectionGroup.VisibilityCondition = conductivityOrConcentrationVisibilityCondition;
        rangeSelectionGroup.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IForceSelectionRangeParameter>()));
            
        // Each of the four range sections ANDs the shared source condition with its own range
        // condition. For example, Range3 shows indices 6 to 8 only while that range is selected.
        AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range 1"))
            .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, conductivityOrConcentrationVisibilityCondition, GetRangeVisCondition(ForceSelectionRangeParameter.States.Range1))
            .AddTextBoxesForNumericParameters(sscWindowParameterCollection, 0, 2);
        AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range 2"))
            .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, conductivityOrConcentrationVisibilityCondition, GetRangeVisCondition(ForceSelectionRangeParameter.States.Range2))
            .AddTextBoxesForNumericParameters(sscWindowParameterCollection, 3, 5);
        AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range 3"))
            .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, conductivityOrConcentrationVisibilityCondition, GetRangeVisCondition(ForceSelectionRangeParameter.States.Range3))
            .AddTextBoxesForNumericParameters(sscWindowParameterCollection, 6, 8);
        AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Range 4"))
            .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, conductivityOrConcentrationVisibilityCondition, GetRangeVisCondition(ForceSelectionRangeParameter.States.Range4))
            .AddTextBoxesForNumericParameters(sscWindowParameterCollection, 9, 11);

        // As in the PACxx layout, these three temperature rows sit outside any section and share
        // the temperature condition.
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(sscWindowParameterCollection.GetParameter<INumericParameter>(12)))
            .AddVisibilityCondition(temperatureVisibilityCondition);
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(sscWindowParameterCollection.GetParameter<INumericParameter>(13)))
            .AddVisibilityCondition(temperatureVisibilityCondition);
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(sscWindowParameterCollection.GetParameter<INumericParameter>(14)))
            .AddVisibilityCondition(temperatureVisibilityCondition);
    }
}
