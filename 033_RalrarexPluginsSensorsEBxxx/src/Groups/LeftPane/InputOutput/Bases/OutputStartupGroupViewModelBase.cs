/*
 * Abstract base for input/output startup groups: subclasses supply the hold-state and hold-time
 * parameters and may supply a test-time parameter, and the base lays them out. Initialization
 * builds two sections in order: a "Startup state" section with a radio box for the hold state, and
 * a "Times" section with the hold time, then the optional test time, pulse delay and pulse time
 * text boxes. Each section gets its own help tip chosen by device model type, and a model type
 * outside the listed ones makes initialization throw.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.InputOutput.Bases;

public abstract class OutputStartupGroupViewModelBase : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    protected OutputStartupGroupViewModelBase(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager) =>
        _helpTipServiceAllocator = helpTipServiceAllocator;

    /// <summary>
    /// Read by InitializeDeviceGroupComponents and declared non-nullable, unlike
    /// StartupTestTimeParameter, so the base adds these rows without checking them.
    /// </summary>
    protected abstract IOutputStartupHoldTimeParameter StartupHoldTimeParameter { get; }
    protected abstract IOutputStartupHoldStateParameter StartupHoldStateParameter { get; }

    public override string DisplayName => GroupTitles.Startup;
    public override int SortingIndex => 2;

    /// <summary>
    /// The default of null skips the test-time row; an override adds it directly after the hold
    /// time.
    /// </summary>
    protected virtual IOutputStartupTestTimeParameter? StartupTestTimeParameter => null;

    protected override void InitializeDeviceGroupComponents()
    {
        var startupStateSection = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Startup state"));
        startupStateSection.AddComponent<DeviceGroupRadioBoxViewModel>(new DeviceGroupRadioBoxViewModel(StartupHoldStateParameter));
        // Help is assigned per section rather than to the group, so the state and times sections
        // carry separate help ids.
        _helpTipServiceAllocator.Assign(startupStateSection, GetStartUpStateHelpId());

        var timesSection = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Times"));
        timesSection.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(StartupHoldTimeParameter));
        if (StartupTestTimeParameter is not null)
            timesSection.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(StartupTestTimeParameter));
        // Pulse delay and pulse time come from the device model rather than from the subclass and
        // are added only when the model has them, after any test time.
        if (DeviceModel.HasParameter<IOutputStartupPulseDelayParameter>())
            timesSection.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputStartupPulseDelayParameter>()!));
        if (DeviceModel.HasParameter<IOutputStartupPulseTimeParameter>())
            timesSection.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputStartupPulseTimeParameter>()!));
        // Assigned after all time rows are added; like the state help id, this throws for an
        // unlisted model type.
        _helpTipServiceAllocator.Assign(timesSection, GetTimesHelpId());
    }

    /// <summary>
    /// 40001 gets its own id, the seven listed models share the 40010 id, and any other type throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private string GetStartUpStateHelpId() =>
        DeviceModel switch
        {
            EBxxxDeviceModel40001 => HelpIds.InputOutputStartupState40001,
            EBxxxDeviceModel40010 or EBxxxDeviceModel40003 or EBxxxDeviceModel40005 or EBxxxDeviceModel40007 or EBxxxDeviceModel40009 or EBxxxDeviceModel40013 or EBxxxDeviceModel40011
                => HelpIds.InputOutputStartupState40010,
            _ => throw new ArgumentOutOfRangeException(nameof(DeviceModel))
        };

    /// <summary>
    /// Uses the same model list as the startup-state lookup, so both sections resolve to the same
    /// device family of help ids.
    /// </summary>
    private string GetTimesHelpId() =>
        DeviceModel switch
        {
            EBxxxDeviceModel40001 => HelpIds.InputOutputTimes40001,
            EBxxxDeviceModel40010 or EBxxxDeviceModel40003 or EBxxxDeviceModel40005 or EBxxxDeviceModel40007 or EBxxxDeviceModel40009 or EBxxxDeviceModel40013 or EBxxxDeviceModel40011
                => HelpIds.InputOutputTimes40010,
            _ => throw new ArgumentOutOfRangeException(nameof(DeviceModel))
        };
}
