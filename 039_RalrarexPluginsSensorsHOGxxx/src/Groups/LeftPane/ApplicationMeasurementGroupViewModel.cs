/*
 * Builds the left-pane measurement group for HOGxxx devices. It registers a help tip and adds
 * editable boxes for power supply and maximum speed. It also adds a read-only frequency line that
 * combines speed and resolution, and it offers itself only for application documents.
 */
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane;

/// <summary>
/// ApplicationMeasurementGroupViewModel.
/// </summary>
public class ApplicationMeasurementGroupViewModel : DeviceGroupBaseViewModel<HOGxxxDeviceModelBase>
    {
    public override int SortingIndex => 1;

    public ApplicationMeasurementGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base (deviceModelManager)
        {
        helpTipServiceAllocator.Assign(this, HelpIds.ApplicationMeasurement);
        }

    public override string DisplayName => GroupTitles.Measurement;

    protected override void InitializeDeviceGroupComponents()
        {
        // Equals 1/60 × 1/1000, turning a per-minute count into kilohertz. For example, 3000 rpm ×
        // 1024 is 3,072,000 per minute, and multiplying by this factor gives 51.2.
        double rpmToKiloHertzFactor = 1.0 / 60000;
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IPowerSupplyParameter>()));
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMaxApplicationSpeedParameter>()));

        // The same max-speed parameter feeds both the editable box above and this text block,
        // which pairs it with the resolution parameter and the factor.
        AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericWithFactorViewModel("Frequency:",
                DeviceModel.GetParameter<IMaxApplicationSpeedParameter>(),
                DeviceModel.GetParameter<IHogResolutionParameter>(),
                rpmToKiloHertzFactor)
            );
        }

    /// <summary>
    /// Only the document type decides; the item argument is not consulted.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is ApplicationDocViewModelBase;
    }
