/*
 * Builds the left-pane configuration group for switching signal channel 1, shown next to the
 * channel-1 monitoring and parametrization pages. Initialization first brings the pressure
 * descriptor parameter up to date. It then creates a switch-points section holding the
 * switching-mode combo box, two set-point text boxes and the pressure offset, followed by a
 * polarity section with radio buttons. Each control is bound directly to a parameter fetched from
 * the current device model.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.LeftPane;

public class Ssc1ConfigurationGroupViewModel : DeviceGroupBaseViewModel<PP20xDeviceModelBase>
{
    /// <summary>
    /// Keeps a reference to the polarity section after initialization; it is null until
    /// InitializeDeviceGroupComponents runs.
    /// </summary>
    private DeviceGroupSectionViewModel _polaritySectionVm;

    public Ssc1ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.SwitchingSignalChannel1;
    public override int SortingIndex => 0;
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // The group is shown for either the monitoring page or the parametrization page of channel
        // 1.
        return doc is Ssc1MonitoringDocViewModel || doc is Ssc1ParametrizationDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Runs before any control is created, so the set-point and offset fields bound below see a
        // current pressure descriptor.
        DeviceModel.GetParameter<IProcessValuePressureDescriptorParameter>().UpdateIfDynamicOrNotInSync();

        var switchPointsSectionVm = AddSection(new DeviceGroupSectionViewModel("Switch points"));

        var switchModeVm = new DeviceGroupTextAndComboBoxViewModel("Switching mode", DeviceModel.GetParameter<Ssc1SwitchModeParameter>());
        var setPoint1Vm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc1SetPoint1Parameter>());
        var setPoint2Vm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc1SetPoint2Parameter>());
        var offsetVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IPressureOffsetParameter>());

        switchPointsSectionVm.AddComponent(switchModeVm);
        switchPointsSectionVm.AddComponent(setPoint1Vm);
        switchPointsSectionVm.AddComponent(setPoint2Vm);
        switchPointsSectionVm.AddComponent(offsetVm);

        // The second section is created after the switch points and holds only the polarity
        // choice.
        _polaritySectionVm = AddSection(new DeviceGroupSectionViewModel("Polarity"));

        var polarityVm = new DeviceGroupRadioBoxViewModel(DeviceModel.GetParameter<Ssc1PolarityParameter>());
        _polaritySectionVm.AddComponent(polarityVm);
    }
}
