/*
 * Builds the unit-setup group for the PFMH device model. It offers combo boxes for the pressure
 * unit and the temperature unit. Both parameters are also listed as the group's relevant
 * parameters.
 */
using Ralrarex.Common.SensorPlugin.Attributes;
using System.Collections.Generic;
using Autofac;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Groups.LeftPane; 

[DeviceGroupViewModel(typeof(PfmhDeviceModel))]
public class SetupGroupViewModel : ShowWhenAllReadGroupViewModelBase<PfmhDeviceModel>
{
    public SetupGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

    public override string DisplayName => GroupTitles.UnitSetup;

    /// <summary>
    /// A sort index of 0 is the lowest among these left-pane groups, below input (2) and output
    /// (3).
    /// </summary>
    public override int SortingIndex => 0;

    /// <summary>
    /// The item argument is not used. Any document deriving from Docs.DocViewModelBase gets this
    /// group.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is Docs.DocViewModelBase;

    protected override void InitializeComponents() => AddGroupComponents();

    protected override void SetupRelevantParameterCollection()
    {
        // The pressure unit is also listed in the input group's relevant parameters, so both
        // groups depend on it.
        var relevantParameters = new List<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter>
        {
            DeviceModel.GetParameter<PressureUnitParameter>(),
            DeviceModel.GetParameter<TemperatureUnitParameter>()
        };

        _parameterCollection = new ParameterCollection(relevantParameters);
    }

    private void AddGroupComponents()
    {
        // Combo boxes are used here, while the other groups use text boxes or text blocks for
        // their values.
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<PressureUnitParameter>()));
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<TemperatureUnitParameter>()));
    }
}
