/*
 * Builds the left-pane group for switch point 2, sorted at index 2 and attached to any document
 * derived from the CPX document base. Initialization adds text-box rows for the SP2 high and low
 * pressures and combo-box rows for relay and time delay, then re-evaluates visibility. Visibility
 * needs the base check to pass and then depends on the device's switch count. A separate list
 * names the parameters the group relies on, including unit, range and decimals, and is stored in
 * the inherited collection field.
 */
using System.Collections.Generic;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using PressureUnitParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters.PressureUnitParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Groups.LeftPane;

public class Switch2GroupViewModel : ShowWhenAllReadGroupViewModelBase<CpxDeviceModel>
{
    public override string DisplayName => GroupTitles.Switch2;

    public override int SortingIndex => 2;

    public Switch2GroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
        doc is Docs.DocViewModelBase;

    protected override void InitializeComponents()
    {
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Parameters.SP2HighPressureParameter>()));
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Parameters.SP2LowPressureParameter>()));
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<Parameters.SP2RelayParameter>()));
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<Parameters.SP2TimeDelayParameter>()));

        // Runs after the rows exist, so the group's visibility matches current parameter values as
        // soon as initialization ends.
        UpdateIsVisible();
    }

    protected override bool EvaluateIsVisible()
    {
        if (!base.EvaluateIsVisible())
            return false;

        var numberOfSwitchesParameter = DeviceModel?.GetParameter<Parameters.NumberOfSwitchesParameter>();

        // While the switch count is missing or not yet synced with the device, the group stays
        // visible instead of hiding on an unknown value.
        if (numberOfSwitchesParameter is not { VariableState: Common.Devices.Variables.VariableState.SyncWithDevice })
            return true;

        // Once synced, only a count of exactly 2 shows the group; a count of 1 hides it.
        return numberOfSwitchesParameter.Value == 2;
    }

    protected override void SetupRelevantParameterCollection()
    {
        // Includes the switch count parameter that EvaluateIsVisible reads, next to the SP2 and
        // display parameters.
        var relevantParameters = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<PressureUnitParameter>(),
            DeviceModel.GetParameter<Parameters.LowerPressureRangeParameter>(),
            DeviceModel.GetParameter<Parameters.UpperPressureRangeParameter>(),
            DeviceModel.GetParameter<Parameters.SP2HighPressureParameter>(),
            DeviceModel.GetParameter<Parameters.SP2LowPressureParameter>(),
            DeviceModel.GetParameter<Parameters.SP2RelayParameter>(),
            DeviceModel.GetParameter<Parameters.SP2TimeDelayParameter>(),
            DeviceModel.GetParameter<Parameters.NumberOfSwitchesParameter>(),
            DeviceModel.GetParameter<Parameters.NumberOfDecimalsParameter>()
        };

        _parameterCollection = new ParameterCollection(relevantParameters);
    }
}
