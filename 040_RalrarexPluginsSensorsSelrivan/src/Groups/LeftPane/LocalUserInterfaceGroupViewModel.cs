/*
 * Builds the local user interface group, which appears only for LocalUserInterfaceDocViewModelBase
 * documents and sorts at index 3. It has a single LED settings section holding two labelled combo
 * boxes, each bound to one LED mode parameter taken from the device model.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;

using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.LeftPane
{
  /// <summary>
  /// Local user interface group view model.
  /// </summary>
  public class LocalUserInterfaceGroupViewModel : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
  {
    public LocalUserInterfaceGroupViewModel(IDeviceModelManager deviceModelManager)
      : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.LocalUserInterface;
    public override int SortingIndex => 3;
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is LocalUserInterfaceDocViewModelBase;


    protected override void InitializeDeviceGroupComponents()
    {
      var ledSection = AddSection(new DeviceGroupSectionViewModel("LED settings"));
      // Rows are added yellow first, then green. The label strings are literals passed alongside
      // the parameter, not derived from its type.
      ledSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel("Yellow LED", DeviceModel.GetParameter<YellowLedModeParameter>()));
      ledSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel("Green LED", DeviceModel.GetParameter<GreenLedModeParameter>()));
    }
  }
}
