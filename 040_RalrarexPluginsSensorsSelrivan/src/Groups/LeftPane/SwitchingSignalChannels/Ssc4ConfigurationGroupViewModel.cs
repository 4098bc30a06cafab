/*
 * Configures switching signal channel 4 through the shared SSC configuration base class. It
 * attaches only to Ssc4DocViewModelBase documents and keeps the base's sort index. On build, it
 * creates parameter and command providers bound to the device model for SscType.Ssc4. It passes
 * them, with help ids and teach-box hint texts, to InitializeGroupComponentsWith.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;

using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.LeftPane.SwitchingSignalChannels
{
  /// <summary>
  /// Switching signal channel 4 configuration group view model.
  /// </summary>
  public class Ssc4ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<SelrivanDeviceModelBase>
  {
    /// <summary>
    /// Here the help-tip allocator comes before core services in the parameter list, unlike the
    /// other three channel groups, but the arguments reach the base constructor in the same order
    /// as theirs.
    /// </summary>
    public Ssc4ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, ICoreServices coreServices,
      ITeachBoxFactory teachBoxFactory)
      : base(deviceModelManager, helpTipServiceAllocator, coreServices, teachBoxFactory)
    {
    }

    public override string DisplayName => GroupTitles.SwitchingSignalChannel4;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is Ssc4DocViewModelBase;

    protected override void InitializeDeviceGroupComponents()
    {
      // SscType.Ssc4 is used for both providers and the call below, keeping parameters, commands
      // and layout on one channel.
      var parameterProvider = new SscParameterProvider(DeviceModel, SscType.Ssc4);
      var commandProvider = new SscCommandProvider<SelrivanDeviceModelBase>(DeviceModel, SscType.Ssc4);
      // Each id is the shared prefix plus a fixed suffix, so channel 4 points to the same help
      // entries as the other three channels.
      var helpIds = new HelpIdSet()
      {
        SwitchModes = SelrivanDeviceModelBase.HelpIdPrefix + "SwitchingModes",
        Hysteresis = SelrivanDeviceModelBase.HelpIdPrefix + "Hysteresis",
        Polarity = SelrivanDeviceModelBase.HelpIdPrefix + "Polarity",
        TimeFilter = SelrivanDeviceModelBase.HelpIdPrefix + "TimeFilter"
      };
      InitializeGroupComponentsWith(parameterProvider, commandProvider, SscType.Ssc4, helpIds, SelrivanDeviceModelBase.CreateHintTextCollectionsForTeachBox());
    }
  }
}
