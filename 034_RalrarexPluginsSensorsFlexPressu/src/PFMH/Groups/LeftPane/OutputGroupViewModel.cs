/*
 * Builds the output-settings group for the PFMH device model. It has two titled sections of
 * editable text boxes: current and damping values under normal conditions, and the transmitter
 * error value. The six parameters that the rows bind are exactly the six listed in
 * SetupRelevantParameterCollection.
 */
using Ralrarex.Common.SensorPlugin.Attributes;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Groups.LeftPane; 

[DeviceGroupViewModel(typeof(PfmhDeviceModel))] 
public class OutputGroupViewModel : ShowWhenAllReadGroupViewModelBase<PfmhDeviceModel>
{
    public OutputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

    public override string DisplayName => GroupTitles.OutputSettings;

    /// <summary>
    /// A sort index of 3 is the highest among these left-pane groups, after input (2) and setup
    /// (0).
    /// </summary>
    public override int SortingIndex => 3;

    /// <summary>
    /// Like the other left-pane groups, this one attaches to any document deriving from
    /// Docs.DocViewModelBase, whatever the item.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is Docs.DocViewModelBase;

    protected override void InitializeComponents() => AddGroupComponents();

    /// <summary>
    /// This method is protected rather than private, so a subclass can call it, but it runs only
    /// through InitializeComponents here.
    /// </summary>
    protected void AddGroupComponents()
    {
        // AddSection returns the section it adds, so rows are added to that section rather than to
        // the group directly.
        var sectionCurrentNormalCondition = AddSection(new DeviceGroupSectionViewModel("Current at normal condition"));
        sectionCurrentNormalCondition.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<CurrentAtZeroPercentParameter>()));
        sectionCurrentNormalCondition.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<CurrentAtHundredPercentParameter>()));
        sectionCurrentNormalCondition.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<CurrentLowLimitParameter>()));
        sectionCurrentNormalCondition.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<CurrentUpperLimitParameter>()));
        sectionCurrentNormalCondition.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<DampingParameter>()));
        
        // The transmitter error gets its own section holding a single text box.
        var sectionTransmitterError = AddSection(new DeviceGroupSectionViewModel("Transmitter error"));
        sectionTransmitterError.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<TransmitterErrorParameter>()));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // Keep this list in step with the rows above: each bound parameter appears here once, and
        // nothing extra is listed.
        var relevantParameters = new List<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter>
        {
            DeviceModel.GetParameter<CurrentAtZeroPercentParameter>(),
            DeviceModel.GetParameter<CurrentAtHundredPercentParameter>(),
            DeviceModel.GetParameter<CurrentLowLimitParameter>(),
            DeviceModel.GetParameter<CurrentUpperLimitParameter>(),
            DeviceModel.GetParameter<DampingParameter>(),
            DeviceModel.GetParameter<TransmitterErrorParameter>()
        };

        _parameterCollection = new ParameterCollection(relevantParameters);
    }
}
