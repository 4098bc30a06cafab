/*
 * Builds the encoder reference-output group, but only for device models carrying the reference
 * output addition; other models get an empty group with no help tip. The reference mode combo
 * drives two visibility conditions: the reference length combo is shown when the mode is ZeroPulse
 * or IndexPulse, and the optional signal priority combo only when it is ZeroPulse. The help id is
 * picked by model type, with 40010 getting a different id from 40005, 40007 and 40013.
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

public class ReferenceOutputGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    public ReferenceOutputGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager) =>
        _helpTipServiceAllocator = helpTipServiceAllocator;

    public override int SortingIndex => 7;
    public override string DisplayName => GroupTitles.ReferenceOutput;

    public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        => doc is EncoderDocViewModelBase;

    protected override void InitializeDeviceGroupComponents()
    {
        if (!DeviceModel.HasAddition<DeviceModelAdditions.ReferenceOutputAddition>()) {
            return;
        }

        // Runs after the addition check, so GetHelpId is only evaluated for models with the
        // addition; such a model outside the four listed types throws here.
        _helpTipServiceAllocator.Assign(this, GetHelpId());

        var referenceModeParameter = DeviceModel.GetParameter<ReferenceModeParameter>()!;
        // Example: mode IndexPulse shows the length row and hides signal priority, ZeroPulse shows
        // both, and any other mode hides both.
        var referenceLengthVisibilityCondition = new StateVisibilityCondition(referenceModeParameter,
            [ReferenceModeParameter.States.ZeroPulse, ReferenceModeParameter.States.IndexPulse]);
        // Built even when SignalPriorityParameter is absent, in which case it is never attached to
        // a component.
        var signalPriorityVisibilityCondition = new StateVisibilityCondition(referenceModeParameter, ReferenceModeParameter.States.ZeroPulse);

        // The mode combo is added first, above the rows whose visibility it controls.
        AddComponent<DeviceGroupTextAndComboBoxViewModel>(new DeviceGroupTextAndComboBoxViewModel(referenceModeParameter));
        AddComponent<DeviceGroupTextAndComboBoxViewModel>(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ReferenceLengthParameter>()!))
            .AddVisibilityCondition(referenceLengthVisibilityCondition);

        // Reference length is fetched without a check, while signal priority is optional per
        // model.
        if (DeviceModel.HasParameter<SignalPriorityParameter>()) {
            AddComponent<DeviceGroupTextAndComboBoxViewModel>(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<SignalPriorityParameter>()!))
                .AddVisibilityCondition(signalPriorityVisibilityCondition);
        }
    }

    private string GetHelpId() =>
        DeviceModel switch
        {
            EBxxxDeviceModel40010 => HelpIds.EncoderReferenceOutput,
            EBxxxDeviceModel40005 or EBxxxDeviceModel40007 or EBxxxDeviceModel40013 => HelpIds.EncoderReferenceOutputNoSignalPriority,
            _ => throw new ArgumentOutOfRangeException(nameof(DeviceModel))
        };
}
