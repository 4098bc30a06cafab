/*
 * Builds the encoder interpolation group from interpolator parameters in a fixed order: factor,
 * direction, optional pulses per revolution, optional periods per revolution, then steps per
 * revolution. The factor appears as a combo box when the device has the state-type factor,
 * otherwise as a text box when it has the float factor; the state type wins if both exist.
 * Direction and steps per revolution are fetched without a HasParameter check, so their presence
 * is assumed for every model routed here. Pulses and steps per revolution use numeric text-block
 * components, while periods per revolution uses a text box.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.Encoder;

public class InterpolationSettingsGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    public InterpolationSettingsGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager) =>
        _helpTipServiceAllocator = helpTipServiceAllocator;

    public override string DisplayName => GroupTitles.InterpolationSettings;
    public override int SortingIndex => 5;

    public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        => doc is EncoderDocViewModelBase;

    protected override void InitializeDeviceGroupComponents()
    {
        // Assigned before any parameter check, so GetHelpId throws for a device model type outside
        // its list regardless of which parameters exist.
        _helpTipServiceAllocator.Assign(this, GetHelpId());

        // The if/else-if makes exactly one factor row at most; with neither factor parameter the
        // group starts directly with direction.
        if (DeviceModel.HasParameter<InterpolatorFactorStateParameter>()) {
            AddComponent<DeviceGroupTextAndComboBoxViewModel>(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InterpolatorFactorStateParameter>()!));
        } else if (DeviceModel.HasParameter<InterpolatorFactorFloatParameter>()) {
            AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InterpolatorFactorFloatParameter>()!));
        }
        // Added unconditionally, unlike the optional rows that follow, and always placed after the
        // factor row.
        AddComponent<DeviceGroupTextAndComboBoxViewModel>(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InterpolatorDirectionParameter>()!));

        // Each optional row is checked independently, so a model may show pulses, periods, both or
        // neither between direction and steps.
        if (DeviceModel.HasParameter<InterpolatorPulsesPerRevolutionParameter>())
            AddComponent<DeviceGroupTextAndTextBlockParameterNumericViewModel>(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<InterpolatorPulsesPerRevolutionParameter>()!));

        if (DeviceModel.HasParameter<InterpolatorPeriodsPerRevolutionParameter>())
            AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InterpolatorPeriodsPerRevolutionParameter>()!));

        // Always the last row, after any optional rows above.
        AddComponent<DeviceGroupTextAndTextBlockParameterNumericViewModel>(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<InterpolatorStepsPerRevolutionParameter>()!));
    }

    /// <summary>
    /// Same mapping as the filter group's lookup; the different order of the or-patterns does not
    /// change which id a type receives.
    /// </summary>
    private string GetHelpId() =>
        DeviceModel switch
        {
            EBxxxDeviceModel40001 => HelpIds.EncoderInterpolationSettings40001,
            EBxxxDeviceModel40010 or EBxxxDeviceModel40003 or EBxxxDeviceModel40005 or EBxxxDeviceModel40007 or EBxxxDeviceModel40009 or EBxxxDeviceModel40011 or EBxxxDeviceModel40013
                => HelpIds.EncoderInterpolationSettings40010,
            _ => throw new ArgumentOutOfRangeException(nameof(DeviceModel))
        };
}
