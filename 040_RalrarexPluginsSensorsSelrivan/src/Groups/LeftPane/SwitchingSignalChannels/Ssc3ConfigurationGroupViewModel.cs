/*
 * Configures switching signal channel 3 through the shared SSC configuration base class. It
 * attaches only to Ssc3DocViewModelBase documents and keeps the base's sort index. On build, it
 * binds a parameter provider and a command provider to the device model for SscType.Ssc3. It hands
 * both, with help ids and teach-box hint texts, to InitializeGroupComponentsWith.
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
  /// Switching signal channel 3 configuration group view model.
  /// </summary>
  public class Ssc3ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<SelrivanDeviceModelBase>
  {
    public Ssc3ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IHelpTipServiceAllocator helpTipServiceAllocator,
      ITeachBoxFactory teachBoxFactory)
      : base(deviceModelManager, helpTipServiceAllocator, coreServices, teachBoxFactory)
    {
    }

    public override string DisplayName => GroupTitles.SwitchingSignalChannel3;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is Ssc3DocViewModelBase;

    protected override void InitializeDeviceGroupComponents()
    {
      // Both providers wrap the same DeviceModel and channel, and SscType.Ssc3 is passed again
      // below so the layout targets the same channel.
      var parameterProvider = new SscParameterProvider(DeviceModel, SscType.Ssc3);
      var commandProvider = new SscCommandProvider<SelrivanDeviceModelBase>(DeviceModel, SscType.Ssc3);

      // Help ids carry no channel number: each is the shared prefix plus a fixed suffix, so
      // channel 3 uses the same help entries as the others.
      var helpIds = new HelpIdSet()
      {
        SwitchModes = SelrivanDeviceModelBase.HelpIdPrefix + "SwitchingModes",
        Hysteresis = SelrivanDeviceModelBase.HelpIdPrefix + "Hysteresis",
        Polarity = SelrivanDeviceModelBase.HelpIdPrefix + "Polarity",
        TimeFilter = SelrivanDeviceModelBase.HelpIdPrefix + "TimeFilter"
      };

      InitializeGroupComponentsWith(parameterProvider, commandProvider, SscType.Ssc3, helpIds, SelrivanDeviceModelBase.CreateHintTextCollectionsForTeachBox());
    }
  }
}
