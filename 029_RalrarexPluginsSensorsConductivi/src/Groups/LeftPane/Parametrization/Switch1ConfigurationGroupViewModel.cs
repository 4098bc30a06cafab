/*
 * Builds the left-pane group for switching signal channel 1. InitializeDeviceGroupComponents reads
 * the channel 1 parameters from the device model, wraps each one in a combo box or text box row,
 * and adds them in order. It then passes the source parameter and the channel 1 window parameters
 * to AddWindowComponents in the shared base class. The window rows follow whichever source is
 * selected.
 */
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Parametrization;

public class Switch1ConfigurationGroupViewModel : SwitchConfigurationGroupViewModelBase
{
    public Switch1ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.SwitchingSignalChannel1;

    public override int SortingIndex => 6;

    /// <summary>
    /// The item argument is not consulted. The group attaches only to the channel 1 monitoring and
    /// parametrization sub-documents.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is Docs.Monitoring.SubDocs.Ssc1MonitoringDocViewModel ||
               doc is Docs.Parametrization.SubDocs.Ssc1ParametrizationDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISsc1SourceParameter>()));
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISsc1OutputFunctionParameter>()));
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISsc1LogicParameter>()));

        // The alarm behavior row is optional. Device models that lack this parameter show the
        // group without it.
        if (DeviceModel.HasParameter<ISsc1OutputAlarmBehaviorParameter>())
        {
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISsc1OutputAlarmBehaviorParameter>()));
        }

        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc1DampingTimeParameter>()));

        // The source parameter is fetched again here because the window layout keys its visibility
        // conditions on the source's current state.
        AddWindowComponents(DeviceModel.GetParameter<ISsc1SourceParameter>(), DeviceModel.Ssc1WindowParameters);
    }
}
