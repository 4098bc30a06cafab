/*
 * Builds the first digital output group, which attaches only to InputOutput1DocViewModelBase
 * documents and sorts at index 12. It shows a circuit radio-button section followed by a
 * source-selection radio-button section, both bound to the device model's digital output 1
 * parameter interfaces. Its title is not fixed but is set as a side effect of the association
 * check.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;

using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.LeftPane.InputOutput
{
  /// <summary>
  /// Digital output 1 group view model.
  /// </summary>
  public class DigitalOutput1GroupViewModel : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
  {
    public DigitalOutput1GroupViewModel(IDeviceModelManager deviceModelManager)
      : base(deviceModelManager)
    {
    }

    public override int SortingIndex => 12;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
      // The pattern fails, and false is returned, when the document is of another type or its
      // DeviceModel is not an IDeviceModel, including when it is null.
      if (doc is InputOutput1DocViewModelBase digitalOutput1DocVm && digitalOutput1DocVm.DeviceModel is IDeviceModel deviceModel)
      {
        // set display name based on device model
        DisplayName = deviceModel.HasDigitalOutput2() ? GroupTitles.DigitalOutput1 : GroupTitles.DigitalOutput;
        return true;
      }

      return false;
    }

    protected override void InitializeDeviceGroupComponents()
    {
      // Each section holds one radio-button set built from a parameter that is looked up on
      // DeviceModel by interface type.
      var circuitSection = AddSection(new DeviceGroupSectionViewModel("Circuit"));
      var circuitRadioButtons = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<IDigitalOutput1CircuitParameter>());
      circuitSection.AddComponent(circuitRadioButtons);

      var sourceSelectionSection = AddSection(new DeviceGroupSectionViewModel("Source selection"));
      var sourceRadioButtons = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<IDigitalOutput1SourceParameter>());
      sourceSelectionSection.AddComponent(sourceRadioButtons);
    }
  }
}
