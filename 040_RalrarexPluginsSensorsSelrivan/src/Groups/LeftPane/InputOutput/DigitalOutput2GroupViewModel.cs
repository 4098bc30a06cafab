/*
 * Builds the second digital output group with a fixed title. It attaches only to
 * InputOutput2DocViewModelBase documents and sorts at index 13, directly after the first digital
 * output group's 12. It lays out a circuit section and then a source-selection section, each
 * holding one radio-button set bound to the digital output 2 parameter interfaces.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;

using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.LeftPane.InputOutput
{
  /// <summary>
  /// Digital output 2 group view model.
  /// </summary>
  public class DigitalOutput2GroupViewModel : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
  {
    public DigitalOutput2GroupViewModel(IDeviceModelManager deviceModelManager)
      : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.DigitalOutput2;
    public override int SortingIndex => 13;
    /// <summary>
    /// Unlike the first digital output group, this check does not inspect the device model or
    /// change the title.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is InputOutput2DocViewModelBase;

    protected override void InitializeDeviceGroupComponents()
    {
      // The circuit section is added before the source section, matching the layout of the first
      // digital output group.
      var circuitSection = AddSection(new DeviceGroupSectionViewModel("Circuit"));
      var circuitRadioButtons = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<IDigitalOutput2CircuitParameter>());
      circuitSection.AddComponent(circuitRadioButtons);

      var sourceSelectionSection = AddSection(new DeviceGroupSectionViewModel("Source selection"));
      var sourceRadioButtons = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<IDigitalOutput2SourceParameter>());
      sourceSelectionSection.AddComponent(sourceRadioButtons);
    }
  }
}
