/*
 * Builds the left-pane group for switching signal channel 2, mirroring channel 1 but with the
 * channel 2 parameter types. InitializeDeviceGroupComponents turns source, output function, logic,
 * alarm behavior and damping time into combo box or text box rows. It then hands the channel 2
 * source parameter and window collection to the base class's AddWindowComponents.
 */
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Parametrization;

public class Switch2ConfigurationGroupViewModel : SwitchConfigurationGroupViewModelBase
{
    public Switch2ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.SwitchingSignalChannel2;

    /// <summary>
    /// Channel 1's group uses 6, so the two switch groups sit at adjacent positions.
    /// </summary>
    public override int SortingIndex => 7;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Only the channel 2 monitoring and parametrization sub-documents show this group, and the
        // item argument is ignored.
        return doc is Docs.Monitoring.SubDocs.Ssc2MonitoringDocViewModel ||
               doc is Docs.Parametrization.SubDocs.Ssc2ParametrizationDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISsc2SourceParameter>()));
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISsc2OutputFunctionParameter>()));
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISsc2LogicParameter>()));
        // Unlike channel 1, the alarm behavior row is added here without a HasParameter check.
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISsc2OutputAlarmBehaviorParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc2DampingTimeParameter>()));

        // Window rows get their visibility from this source parameter's state.
        AddWindowComponents(DeviceModel.GetParameter<ISsc2SourceParameter>(), DeviceModel.Ssc2WindowParameters);
    }
}
