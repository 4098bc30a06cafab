/*
 * Builds the measurement data channel group, which appears only next to documents derived from
 * DataAcquisitionDocViewModelBase and sorts at index 1. It fills two sections from device model
 * parameters. The first is a source-selection section holding one radio-button set for the MDC
 * source parameter, and it is the only section given a help tip. The second is a descriptor
 * section with four text-and-text-block rows for the minimum range, maximum range, unit code and
 * scale exponent.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;

using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.LeftPane.DataAcquisition
{
  /// <summary>
  /// Measurement Data Channel group view model.
  /// </summary>
  public class MeasurementDataChannelGroupViewModel : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
  {
    /// <summary>
    /// Kept from the constructor only so the source section can be registered under its help id
    /// while components are built.
    /// </summary>
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    public MeasurementDataChannelGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
      : base(deviceModelManager)
    {
      _helpTipServiceAllocator = helpTipServiceAllocator;
    }

    public override string DisplayName => GroupTitles.MeasurementDataChannel;
    public override int SortingIndex => 1;
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is DataAcquisitionDocViewModelBase;


    protected override void InitializeDeviceGroupComponents()
    {
      // DeviceModel is read once into a local, so every parameter lookup below goes to the same
      // model object.
      SelrivanDeviceModelBase deviceModel = DeviceModel;

      var mdcSourceSection = AddSection(new DeviceGroupSectionViewModel("Source selection"));
      // The help tip is attached to the section as a whole, not to the radio-button component
      // added to it afterwards.
      _helpTipServiceAllocator.Assign(mdcSourceSection, "Selrivan.MdcSource");
      var mdcSource = new DeviceGroupRadioButtonsViewModel(deviceModel.GetParameter<MdcSourceParameter>());
      mdcSourceSection.AddComponent(mdcSource);

      var mdcDescriptionSection = AddSection(new DeviceGroupSectionViewModel("MDC descriptor"));

      var mdcMinRange = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<MdcMinRangeParameter>());
      var mdcMaxRange = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<MdcMaxRangeParameter>());
      // Only the unit code row passes the two extra flags (false, true); the other three rows call
      // the shorter constructor.
      var mdcUnitCode = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<MdcUnitCodeParameter>(), false, true);
      var mdcScaleExponent = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<MdcScaleExponentParameter>());

      // Rows are added in this sequence: minimum, maximum, unit code, then scale exponent.
      mdcDescriptionSection.AddComponent(mdcMinRange);
      mdcDescriptionSection.AddComponent(mdcMaxRange);
      mdcDescriptionSection.AddComponent(mdcUnitCode);
      mdcDescriptionSection.AddComponent(mdcScaleExponent);
    }
  }
}
