/*
 * Builds the left-pane configuration group for switching signal channel 2, attached to the
 * channel-2 monitoring and parametrization pages. Only PP20xIolDeviceModel50013 gets content: a
 * switch-points section with the switching mode, two set points and the process temperature
 * offset, then an analog-output section with one text box. Other PP20x models leave the group
 * without sections, because initialization returns before adding anything.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.LeftPane;

public class Ssc2ConfigurationGroupViewModel : DeviceGroupBaseViewModel<PP20xDeviceModelBase>
{
    /// <summary>
    /// Holds the analog-output section after initialization; it stays null when the device model is
    /// not PP20xIolDeviceModel50013.
    /// </summary>
    private DeviceGroupSectionViewModel _analogOutputSectionVm;

    public Ssc2ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.SwitchingSignalChannel2;
    public override int SortingIndex => 1;
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is Ssc2MonitoringDocViewModel || doc is Ssc2ParametrizationDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // The type test and cast happen in one step, and every parameter below is read from the
        // cast model rather than from DeviceModel.
        if (DeviceModel is not PP20xIolDeviceModel50013 pp20xIolDeviceModel)
        {
            return;
        }

        var switchPointsSectionVm = AddSection(new DeviceGroupSectionViewModel("Switch points"));

        var switchModeVm = new DeviceGroupTextAndComboBoxViewModel("Switching mode", pp20xIolDeviceModel.GetParameter<Ssc2SwitchModeParameter>());
        var setPoint1Vm = new DeviceGroupTextAndTextBoxViewModel(pp20xIolDeviceModel.GetParameter<ISsc2SetPoint1Parameter>());
        var setPoint2Vm = new DeviceGroupTextAndTextBoxViewModel(pp20xIolDeviceModel.GetParameter<ISsc2SetPoint2Parameter>());
        // Channel 2 binds the process temperature offset, where channel 1 binds the pressure
        // offset.
        var offsetVm = new DeviceGroupTextAndTextBoxViewModel(pp20xIolDeviceModel.GetParameter<IProcessTemperatureOffsetParameter>());

        switchPointsSectionVm.AddComponent(switchModeVm);
        switchPointsSectionVm.AddComponent(setPoint1Vm);
        switchPointsSectionVm.AddComponent(setPoint2Vm);
        switchPointsSectionVm.AddComponent(offsetVm);

        // The second section follows the switch points and holds only the analog-output parameter.
        _analogOutputSectionVm = AddSection(new DeviceGroupSectionViewModel("Analog output"));

        var analogOutputVm = new DeviceGroupTextAndTextBoxViewModel(pp20xIolDeviceModel.GetParameter<ISsc2AnalogOutputParameter>());
        _analogOutputSectionVm.AddComponent(analogOutputVm);
    }
}
