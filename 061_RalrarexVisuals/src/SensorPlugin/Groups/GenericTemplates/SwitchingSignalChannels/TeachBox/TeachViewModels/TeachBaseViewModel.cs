/*
 * Drives the teach panel for one switching signal channel, chosen by SscType, by exposing device
 * model parameters and commands as bindable properties. The constructor loads each optional
 * parameter only if the device model reports it, lets the subclass build its Stateless state
 * machine and teach buttons, and sets the first hint text. While the screen is active,
 * value-changed handlers either raise notifications for the display texts or rerun
 * OnStateMachineChanged to refresh the hint. The _lastProcessed fields remember the last handled
 * values, so activation replays only values that changed while inactive. Cancel and apply are sent
 * as device commands, each announced by an info notification.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.SetPointSelection;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Caliburn.Micro;
using Stateless;
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;

/// <summary>
/// Subclasses supply the state machine, the teach buttons, and whether a set point choice and apply
/// are offered. This base owns parameter lookup, event wiring and the shared enable and result
/// flags that the view binds to.
/// </summary>
public abstract class TeachBaseViewModel : Screen, ITabItem, IHaveHelpTip, IHaveHelpTipService
{
    protected TeachBaseViewModel(IDeviceModel deviceModel, SscType sscType, IHintTextCollection hintTextCollection, IHelpTipService helpTipService,
        INotificationService notificationService)
    {
        DeviceModel = deviceModel;
        SscType = sscType;
        HintTextCollection = hintTextCollection;
        _notificationService = notificationService;
        HelpTipService = helpTipService;
        // HelpTipService is assigned on the line above because InitHelpTip queries it to decide
        // HelpIsValid.
        InitHelpTip();

        // The abstract InitStateMachine and InitTeachButtons run here, before any subclass
        // constructor body. Overrides can rely only on subclass field initializers and on what
        // this constructor has already set.
        InitStateMachine();

        // The teach mode parameter must be loaded before InitSetPointParameters, because
        // TwoSetPointsAreOnTeaching reads it to decide whether a second set point is fetched.
        InitTeachModeParameter();
        InitTeachPointParameters();
        InitTeachStateParameter();
        InitTeachChannelSelectionParameter();
        InitSetPointParameters();
        InitTeachQualityParameter();
        InitTeachPointOffsetParameter();
        InitTeachFlagParameters();
        InitTeachButtons();
        InitSetPointSelectionIfNeeded();
        // Sets the initial hint from the state the subclass state machine starts in. Without this
        // call HintText stays null until the first parameter change.
        OnStateMachineChanged();
    }

    /// <summary>
    /// Stays null when the device has no generic teach point offset parameter.
    /// </summary>
    public NumericBoxViewModel TeachPointOffsetVm { get; private set; }
    /// <summary>
    /// Created only when SetPointSelectionIsNeeded is true at construction, so every use checks it
    /// for null.
    /// </summary>
    public SetPointSelectionViewModel SetPointSelectionVm { get; protected set; }
    public TeachButtonWithStateHandlerViewModel? TeachButton1Vm { get; protected set; }
    public TeachButtonWithStateHandlerViewModel? TeachButton2Vm { get; protected set; }

    /// <summary>
    /// Read once, in the constructor, by InitSetPointSelectionIfNeeded.
    /// </summary>
    protected abstract bool SetPointSelectionIsNeeded { get; }
    public abstract bool ApplyTeachIsSupported { get; }

    public IHelpTipService HelpTipService { get; set; }
    public string HelpId { get; set; }
    public bool HelpIsValid { get; set; }

    public string SetPoint1Title => CreateSetPoint1Title();
    /// <summary>
    /// A missing second set point gives an empty title, so the text becomes just ":".
    /// </summary>
    public string SetPoint2Title => $"{_setPoint2Parameter?.Title ?? string.Empty}:";
    public string SetPoint1ValueText => CreateValueTextFor(_setPoint1Parameter);
    public string SetPoint2ValueText => CreateValueTextFor(_setPoint2Parameter);
    /// <summary>
    /// A missing teach point parameter interpolates as empty, giving ":"; the same holds for the
    /// second title.
    /// </summary>
    public string TeachPoint1Title => $"{_teachPoint1Parameter?.Title}:";
    public string TeachPoint2Title => $"{_teachPoint2Parameter?.Title}:";
    public string TeachPoint1ValueText => CreateValueTextFor(_teachPoint1Parameter);
    public string TeachPoint2ValueText => CreateValueTextFor(_teachPoint2Parameter);
    /// <summary>
    /// Read straight from the teach state parameter; the view learns of changes through
    /// OnTeachStateParameterChanged.
    /// </summary>
    public string TeachStateText => ActualTeachStateParameter.ActualStateTitle;
    /// <summary>
    /// Null when the device has no teach quality parameter.
    /// </summary>
    public string? TeachQualityText => _teachQualityParameter?.ActualStateTitle;

    /// <summary>
    /// True only when the device has the dynamic SP1/SP2 teach functions and a teach mode parameter
    /// reports two-point or window mode. Comparing with true turns a missing teach mode parameter
    /// (null) into false.
    /// </summary>
    public bool TwoSetPointsAreOnTeaching
        => DeviceModel.HasDynamicTeachSp1Sp2Functions() &&
           _teachModeParameter?.TwoPointOrWindowIsActive() == true;

    public bool TwoSetPointsAreOnTeachingOrTeachPointsAreAvailable => TwoSetPointsAreOnTeaching || TeachPointsAreAvailable;

    public bool SetPoint2IsAvailable => _setPoint2Parameter != null;

    /// <summary>
    /// Both teach points are required; a device with only one of them reports false.
    /// </summary>
    public bool TeachPointsAreAvailable => _teachPoint1Parameter != null && _teachPoint2Parameter != null;

    public bool TeachFinished => TeachSucceeded || TeachFailed;

    public string TeachSucceededMessage => TeachBoxTexts.TeachSucceededMessage;
    public string TeachFailedMessage => TeachBoxTexts.TeachFailedMessage;

    /// <summary>
    /// The setter also announces TeachFinished, because that property is derived from this flag and
    /// TeachFailed and raises no notification of its own.
    /// </summary>
    public bool TeachSucceeded
    {
        get => _teachSucceeded;
        set
        {
            Set(ref _teachSucceeded, value);
            NotifyOfPropertyChange(nameof(TeachFinished));
        }
    }
    public bool TeachFailed
    {
        get => _teachFailed;
        set
        {
            Set(ref _teachFailed, value);
            NotifyOfPropertyChange(nameof(TeachFinished));
        }
    }
    /// <summary>
    /// The backing field starts true, so the first button is enabled before any state handling
    /// runs.
    /// </summary>
    public bool TeachButton1IsEnabled
    {
        get => _teachButton1IsEnabled;
        set => Set(ref _teachButton1IsEnabled, value);
    }
    public bool TeachButton2IsEnabled
    {
        get => _teachButton2IsEnabled;
        set => Set(ref _teachButton2IsEnabled, value);
    }
    public bool CancelTeachIsEnabled
    {
        get => _cancelTeachIsEnabled;
        set => Set(ref _cancelTeachIsEnabled, value);
    }
    public bool ApplyTeachIsEnabled
    {
        get => _applyTeachIsEnabled;
        set => Set(ref _applyTeachIsEnabled, value);
    }
    public string HintText
    {
        get => _hintText;
        set => Set(ref _hintText, value);
    }

    /// <summary>
    /// In Succeeded and Failed the hint is left as it was, so a later parameter change does not
    /// overwrite it. The hint for every other state is looked up by state and channel.
    /// </summary>
    protected virtual void OnStateMachineChanged()
    {
        if (StateMachine.State is TeachStates.Succeeded or TeachStates.Failed) return;

        HintText = HintTextCollection.GetHintFor(StateMachine.State, SscType);
    }

    /// <summary>
    /// Detaches every value-changed handler and the selection handler, then disposes the child view
    /// models. The handlers are removed here as well as in OnDeactivateAsync, so disposing without
    /// a prior deactivation leaves none attached.
    /// </summary>
    public virtual void Dispose()
    {
        _setPoint1Parameter?.UnsubscribeValueChanged(SetPoint1Parameter_ValueChanged);
        _setPoint2Parameter?.UnsubscribeValueChanged(SetPoint2Parameter_ValueChanged);

        _teachPoint1Parameter?.UnsubscribeValueChanged(TeachPoint1Parameter_ValueChanged);
        _teachPoint2Parameter?.UnsubscribeValueChanged(TeachPoint2Parameter_ValueChanged);

        TeachFlagSp1Parameter?.UnsubscribeValueChanged(TeachFlagSp1Parameter_ValueChanged);
        TeachFlagSp2Parameter?.UnsubscribeValueChanged(TeachFlagSp2Parameter_ValueChanged);

        TeachFlagSp1Tp1Parameter?.UnsubscribeValueChanged(TeachFlagSp1Tp1Parameter_ValueChanged);
        TeachFlagSp1Tp2Parameter?.UnsubscribeValueChanged(TeachFlagSp1Tp2Parameter_ValueChanged);

        TeachFlagSp2Tp1Parameter?.UnsubscribeValueChanged(TeachFlagSp2Tp1Parameter_ValueChanged);
        TeachFlagSp2Tp2Parameter?.UnsubscribeValueChanged(TeachFlagSp2Tp2Parameter_ValueChanged);

        ActualTeachStateParameter?.UnsubscribeValueChanged(ActualTeachStateParameter_ValueChanged);

        if (SetPointSelectionVm is not null)
        {
            SetPointSelectionVm.PropertyChanged -= SetPointSelectionVm_PropertyChanged;
        }

        SetPointSelectionVm?.Dispose();
        TeachPointOffsetVm?.Dispose();
        TeachButton1Vm?.Dispose();
        TeachButton2Vm?.Dispose();
    }

    /// <summary>
    /// The notification is posted before the command is awaited, so it appears even if sending
    /// fails.
    /// </summary>
    public virtual async Task CancelTeachAsync()
    {
        ICancelTeachCommand command = DeviceModel.GetCommand<ICancelTeachCommand>();
        _notificationService.NotifyInfo($"{command.Title} sent to device.", "Command was sent to device.", new DisplayOptions(DisplayDuration.For3Seconds));
        await command.SendCommandAsync();
    }

    /// <summary>
    /// All four enable flags are cleared first, so no second teach command can be triggered while
    /// apply is being sent. This method does not re-enable them.
    /// </summary>
    public async Task ApplyTeachAsync()
    {
        DisableAllTeachButtons();
        IApplyTeachCommand command = DeviceModel.GetCommand<IApplyTeachCommand>();
        _notificationService.NotifyInfo($"{command.Title} sent to device.", "Command was sent to device.", new DisplayOptions(DisplayDuration.For3Seconds));
        await command.SendCommandAsync();
    }

    /// <summary>
    /// Clears both result flags, returns both buttons to their false state and fires Restarted. The
    /// hint is then refreshed by hand, because firing the trigger alone does not call
    /// OnStateMachineChanged.
    /// </summary>
    public virtual void RestartButtonPressed()
    {
        TeachSucceeded = false;
        TeachFailed = false;
        // This enables the first button's own view model. The TeachButtonNIsEnabled flags of this
        // class are left unchanged.
        TeachButton1Vm.IsEnabled = true;
        TeachButton1Vm.SetStateToFalse();
        TeachButton2Vm.SetStateToFalse();
        // Stateless throws if Restarted is not permitted in the current state, unless an
        // unhandled-trigger action is configured.
        StateMachine.Fire(TeachEvents.Restarted);

        OnStateMachineChanged();
    }

    public void HelpTipButtonPressed(object args)
    {
        // Arguments that are not a popup host are ignored.
        if (args is not IHavePopup popup)
        {
            return;
        }

        HelpTipService.Show(HelpId, popup);
    }

    protected override async Task OnActivateAsync(System.Threading.CancellationToken cancellationToken)
    {
        // After base activation, the teach state parameter is refreshed cyclically with
        // TeachButtonStateDelayTimeMs (1000 ms), but only if it implements IManualSyncable.
        await base.OnActivateAsync(cancellationToken);

        (ActualTeachStateParameter as IManualSyncable)?.StartCyclicUpdate(TeachButtonStateDelayTimeMs);
        if (SetPointSelectionVm is not null)
        {
            SetPointSelectionVm.PropertyChanged += SetPointSelectionVm_PropertyChanged;
        }

        // Every subscription made here is removed in OnDeactivateAsync, so the handlers run only
        // while the screen is active.
        _setPoint1Parameter?.SubscribeValueChanged(SetPoint1Parameter_ValueChanged);
        _setPoint2Parameter?.SubscribeValueChanged(SetPoint2Parameter_ValueChanged);

        _teachPoint1Parameter?.SubscribeValueChanged(TeachPoint1Parameter_ValueChanged);
        _teachPoint2Parameter?.SubscribeValueChanged(TeachPoint2Parameter_ValueChanged);

        _teachQualityParameter?.SubscribeValueChanged(TeachQualityParameter_ValueChanged);

        TeachFlagSp1Parameter?.SubscribeValueChanged(TeachFlagSp1Parameter_ValueChanged);
        TeachFlagSp2Parameter?.SubscribeValueChanged(TeachFlagSp2Parameter_ValueChanged);

        TeachFlagSp1Tp1Parameter?.SubscribeValueChanged(TeachFlagSp1Tp1Parameter_ValueChanged);
        TeachFlagSp1Tp2Parameter?.SubscribeValueChanged(TeachFlagSp1Tp2Parameter_ValueChanged);

        TeachFlagSp2Tp1Parameter?.SubscribeValueChanged(TeachFlagSp2Tp1Parameter_ValueChanged);
        TeachFlagSp2Tp2Parameter?.SubscribeValueChanged(TeachFlagSp2Tp2Parameter_ValueChanged);

        ActualTeachStateParameter?.SubscribeValueChanged(ActualTeachStateParameter_ValueChanged);

        // Runs after subscribing, to catch up on values that changed while no handler was
        // attached.
        UpdateOnActivation();
    }

    protected override async Task OnDeactivateAsync(bool close, System.Threading.CancellationToken cancellationToken)
    {
        // Cyclic refresh stops only if the parameter implements ISyncable; otherwise the cast
        // yields null and nothing happens.
        await base.OnDeactivateAsync(close, cancellationToken);

        (ActualTeachStateParameter as ISyncable)?.StopCyclicUpdate();
        if (SetPointSelectionVm is not null)
        {
            SetPointSelectionVm.PropertyChanged -= SetPointSelectionVm_PropertyChanged;
        }

        _setPoint1Parameter?.UnsubscribeValueChanged(SetPoint1Parameter_ValueChanged);
        _setPoint2Parameter?.UnsubscribeValueChanged(SetPoint2Parameter_ValueChanged);

        _teachPoint1Parameter?.UnsubscribeValueChanged(TeachPoint1Parameter_ValueChanged);
        _teachPoint2Parameter?.UnsubscribeValueChanged(TeachPoint2Parameter_ValueChanged);

        _teachQualityParameter?.UnsubscribeValueChanged(TeachQualityParameter_ValueChanged);

        TeachFlagSp1Parameter?.UnsubscribeValueChanged(TeachFlagSp1Parameter_ValueChanged);
        TeachFlagSp2Parameter?.UnsubscribeValueChanged(TeachFlagSp2Parameter_ValueChanged);

        TeachFlagSp1Tp1Parameter?.UnsubscribeValueChanged(TeachFlagSp1Tp1Parameter_ValueChanged);
        TeachFlagSp1Tp2Parameter?.UnsubscribeValueChanged(TeachFlagSp1Tp2Parameter_ValueChanged);

        TeachFlagSp2Tp1Parameter?.UnsubscribeValueChanged(TeachFlagSp2Tp1Parameter_ValueChanged);
        TeachFlagSp2Tp2Parameter?.UnsubscribeValueChanged(TeachFlagSp2Tp2Parameter_ValueChanged);

        ActualTeachStateParameter?.UnsubscribeValueChanged(ActualTeachStateParameter_ValueChanged);
    }

    /// <summary>
    /// Re-announces all value texts, then replays the state and flag handlers whose device value
    /// differs from the last processed one.
    /// </summary>
    protected virtual void UpdateOnActivation()
    {
        UpdateSp1ValueText();
        UpdateSp2ValueText();
        UpdateTp1ValueText();
        UpdateTp2ValueText();
        UpdateQualityText();

        // Before anything has been processed, the stored value is null: ?. yields null, ?? turns
        // it into false, and the negation runs the handler. So the first activation processes the
        // teach state and each present flag once, and later activations run a handler only when
        // the device value has changed.
        if (!(_lastProcessedTeachState?.Equals(ActualTeachStateParameter.ActualStateFlag) ?? false))
        {
            OnTeachStateParameterChanged();
        }
        // Flag parameters are optional, so each is checked for null before its value is read.
        if (TeachFlagSp1Parameter is not null)
        {
            if (!(_lastProcessedTeachFlagSp1State?.Equals(TeachFlagSp1Parameter.Value) ?? false))
            {
                OnTeachFlagSp1ParameterChanged();
            }
        }
        if (TeachFlagSp2Parameter is not null)
        {
            if (!(_lastProcessedTeachFlagSp2State?.Equals(TeachFlagSp2Parameter.Value) ?? false))
            {
                OnTeachFlagSp2ParameterChanged();
            }
        }
        if (TeachFlagSp1Tp1Parameter is not null)
        {
            if (!(_lastProcessedTeachFlagSp1Tp1State?.Equals(TeachFlagSp1Tp1Parameter.Value) ?? false))
            {
                OnTeachFlagSp1Tp1ParameterChanged();
            }
        }
        if (TeachFlagSp1Tp2Parameter is not null)
        {
            if (!(_lastProcessedTeachFlagSp1Tp2State?.Equals(TeachFlagSp1Tp2Parameter.Value) ?? false))
            {
                OnTeachFlagSp1Tp2ParameterChanged();
            }
        }
        if (TeachFlagSp2Tp1Parameter is not null)
        {
            if (!(_lastProcessedTeachFlagSp2Tp1State?.Equals(TeachFlagSp2Tp1Parameter.Value) ?? false))
            {
                OnTeachFlagSp2Tp1ParameterChanged();
            }
        }
        if (TeachFlagSp2Tp2Parameter is not null)
        {
            if (!(_lastProcessedTeachFlagSp2Tp2State?.Equals(TeachFlagSp2Tp2Parameter.Value) ?? false))
            {
                OnTeachFlagSp2Tp2ParameterChanged();
            }
        }
    }

    /// <summary>
    /// Refreshes the hint, announces the state text, and records the flag last, so that
    /// UpdateOnActivation compares against what was actually shown.
    /// </summary>
    protected virtual void OnTeachStateParameterChanged()
    {
        OnStateMachineChanged();
        NotifyOfPropertyChange(nameof(TeachStateText));
        _lastProcessedTeachState = ActualTeachStateParameter.ActualStateFlag;
    }

    /// <summary>
    /// Each flag handler refreshes the hint from the state machine and records the flag value; none
    /// of them reads the value for any other purpose.
    /// </summary>
    protected virtual void OnTeachFlagSp1ParameterChanged()
    {
        OnStateMachineChanged();
        _lastProcessedTeachFlagSp1State = TeachFlagSp1Parameter.Value;
    }

    protected virtual void OnTeachFlagSp2ParameterChanged()
    {
        OnStateMachineChanged();
        _lastProcessedTeachFlagSp2State = TeachFlagSp2Parameter.Value;
    }

    protected virtual void OnTeachFlagSp1Tp1ParameterChanged()
    {
        OnStateMachineChanged();
        _lastProcessedTeachFlagSp1Tp1State = TeachFlagSp1Tp1Parameter.Value;
    }

    protected virtual void OnTeachFlagSp1Tp2ParameterChanged()
    {
        OnStateMachineChanged();
        _lastProcessedTeachFlagSp1Tp2State = TeachFlagSp1Tp2Parameter.Value;
    }

    protected virtual void OnTeachFlagSp2Tp1ParameterChanged()
    {
        OnStateMachineChanged();
        _lastProcessedTeachFlagSp2Tp1State = TeachFlagSp2Tp1Parameter.Value;
    }

    protected virtual void OnTeachFlagSp2Tp2ParameterChanged()
    {
        OnStateMachineChanged();
        _lastProcessedTeachFlagSp2Tp2State = TeachFlagSp2Tp2Parameter.Value;
    }

    protected readonly IDeviceModel DeviceModel;
    protected readonly IHintTextCollection HintTextCollection;
    /// <summary>
    /// Built by the subclass in InitStateMachine. Its State selects the hint text and decides
    /// whether the hint is frozen.
    /// </summary>
    protected Stateless.StateMachine<TeachStates, TeachEvents> StateMachine;
    /// <summary>
    /// Null when the device lacks a teach state parameter.
    /// </summary>
    protected ITeachStateParameter ActualTeachStateParameter;
    /// <summary>
    /// The flag parameters are null when the device lacks them, which is why subscription,
    /// unsubscription and the replay in UpdateOnActivation all check for null.
    /// </summary>
    protected ITeachFlagSp1Parameter TeachFlagSp1Parameter;
    protected ITeachFlagSp2Parameter TeachFlagSp2Parameter;
    protected ITeachFlagSp1Tp1Parameter TeachFlagSp1Tp1Parameter;
    protected ITeachFlagSp1Tp2Parameter TeachFlagSp1Tp2Parameter;
    protected ITeachFlagSp2Tp1Parameter TeachFlagSp2Tp1Parameter;
    protected ITeachFlagSp2Tp2Parameter TeachFlagSp2Tp2Parameter;
    protected TeachStates ApplyTeachState;
    /// <summary>
    /// Assigned by OnSelectedSpChanged before parameters and buttons are re-initialized, so a
    /// subclass InitTeachButtons sees the new choice.
    /// </summary>
    protected SetPointType SelectedSpType;

    protected readonly SscType SscType;
    protected abstract void InitStateMachine();

    protected abstract void InitTeachButtons();

    /// <summary>
    /// Clears all four enable flags together; ApplyTeachAsync calls it before sending.
    /// </summary>
    private void DisableAllTeachButtons()
    {
        ApplyTeachIsEnabled = false;
        CancelTeachIsEnabled = false;
        TeachButton1IsEnabled = false;
        TeachButton2IsEnabled = false;
    }

    /// <summary>
    /// Writes this panel's channel into the device's teach channel selection. Only Ssc1, Ssc2 and
    /// Ssc3 map to a state; any other value throws.
    /// </summary>
    private void SetSscTypeToTeachChannelSelectionParameter()
    {
        switch (SscType)
        {
            case SscType.Ssc1:
                _teachChannelSelectionParameter.SetActiveState(TeachChannelSelectionParameter.States.Ssc1);
                break;
            case SscType.Ssc2:
                _teachChannelSelectionParameter.SetActiveState(TeachChannelSelectionParameter.States.Ssc2);
                break;
            case SscType.Ssc3:
                _teachChannelSelectionParameter.SetActiveState(TeachChannelSelectionParameter.States.Ssc3);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(SscType));
        }
    }

    /// <summary>
    /// Passed as the cyclic refresh interval for the teach state parameter on activation.
    /// </summary>
    protected const int TeachButtonStateDelayTimeMs = 1000;
    private readonly INotificationService _notificationService;

    private bool _applyTeachIsEnabled;
    private bool _cancelTeachIsEnabled;
    private string _hintText;
    /// <summary>
    /// Each nullable flag stays null until its handler first runs. ResetStatesToDefault clears only
    /// the teach state value, not these.
    /// </summary>
    private bool? _lastProcessedTeachFlagSp1State;
    protected bool? _lastProcessedTeachFlagSp1Tp1State;
    protected bool? _lastProcessedTeachFlagSp1Tp2State;
    private bool? _lastProcessedTeachFlagSp2State;
    protected bool? _lastProcessedTeachFlagSp2Tp1State;
    protected bool? _lastProcessedTeachFlagSp2Tp2State;
    /// <summary>
    /// Compared with ActualStateFlag through Equals, so values of any enum type can be stored.
    /// </summary>
    private Enum _lastProcessedTeachState;
    private INumericParameter _setPoint1Parameter;
    private INumericParameter _setPoint2Parameter;
    private ITeachChannelSelectionParameter _teachChannelSelectionParameter;
    private bool _teachFailed;
    private ITeachModeParameter _teachModeParameter;
    private INumericParameter _teachPoint1Parameter;
    private INumericParameter _teachPoint2Parameter;
    private ITeachQualityParameter _teachQualityParameter;
    private bool _teachSucceeded;

    /// <summary>
    /// Both buttons start enabled, whereas ResetStatesToDefault leaves only the first one enabled.
    /// </summary>
    private bool _teachButton1IsEnabled = true;
    private bool _teachButton2IsEnabled = true;
    /// <summary>
    /// Uses a fixed help id and records whether the service has a source for it.
    /// </summary>
    private void InitHelpTip()
    {
        HelpId = "Visuals.Teach.TeachPointOffset";
        HelpIsValid = HelpTipService.IsHelpSourceValid(HelpId);
    }

    /// <summary>
    /// Offers exactly two choices, SetPoint1 and SetPoint2. Its PropertyChanged handler is attached
    /// only on activation.
    /// </summary>
    private void InitSetPointSelectionIfNeeded()
    {
        if (!SetPointSelectionIsNeeded)
        {
            return;
        }

        SetPointSelectionVm = new SetPointSelectionViewModel([SetPointType.SetPoint1, SetPointType.SetPoint2]);
    }

    /// <summary>
    /// Only the SP1 teach point parameters are looked up. A missing parameter leaves its field as
    /// it was, which is null on the first call.
    /// </summary>
    private void InitTeachPointParameters()
    {
        if (DeviceModel.HasParameter<ISp1Tp1Parameter>())
        {
            _teachPoint1Parameter = DeviceModel.GetParameter<ISp1Tp1Parameter>();
        }

        if (DeviceModel.HasParameter<ISp1Tp2Parameter>())
        {
            _teachPoint2Parameter = DeviceModel.GetParameter<ISp1Tp2Parameter>();
        }
    }

    /// <summary>
    /// Each flag parameter is optional and stays null when the device does not report it.
    /// </summary>
    private void InitTeachFlagParameters()
    {
        if (DeviceModel.HasParameter<ITeachFlagSp1Parameter>())
        {
            TeachFlagSp1Parameter = DeviceModel.GetParameter<ITeachFlagSp1Parameter>();
        }

        if (DeviceModel.HasParameter<ITeachFlagSp2Parameter>())
        {
            TeachFlagSp2Parameter = DeviceModel.GetParameter<ITeachFlagSp2Parameter>();
        }

        if (DeviceModel.HasParameter<ITeachFlagSp1Tp1Parameter>())
        {
            TeachFlagSp1Tp1Parameter = DeviceModel.GetParameter<ITeachFlagSp1Tp1Parameter>();
        }

        if (DeviceModel.HasParameter<ITeachFlagSp1Tp2Parameter>())
        {
            TeachFlagSp1Tp2Parameter = DeviceModel.GetParameter<ITeachFlagSp1Tp2Parameter>();
        }

        if (DeviceModel.HasParameter<ITeachFlagSp2Tp1Parameter>())
        {
            TeachFlagSp2Tp1Parameter = DeviceModel.GetParameter<ITeachFlagSp2Tp1Parameter>();
        }

        if (DeviceModel.HasParameter<ITeachFlagSp2Tp2Parameter>())
        {
            TeachFlagSp2Tp2Parameter = DeviceModel.GetParameter<ITeachFlagSp2Tp2Parameter>();
        }
    }

    /// <summary>
    /// When present, the parameter is loaded and immediately set to this panel's channel during
    /// construction.
    /// </summary>
    private void InitTeachChannelSelectionParameter()
    {
        if (!DeviceModel.HasParameter<ITeachChannelSelectionParameter>())
        {
            return;
        }

        _teachChannelSelectionParameter = DeviceModel.GetParameter<ITeachChannelSelectionParameter>();
        SetSscTypeToTeachChannelSelectionParameter();
    }

    /// <summary>
    /// Without this parameter ActualTeachStateParameter stays null.
    /// </summary>
    private void InitTeachStateParameter()
    {
        if (!DeviceModel.HasParameter<ITeachStateParameter>())
        {
            return;
        }

        ActualTeachStateParameter = DeviceModel.GetParameter<ITeachStateParameter>();
    }

    private void InitTeachModeParameter()
    {
        if (!DeviceModel.HasParameter<ITeachModeParameter>())
        {
            return;
        }

        _teachModeParameter = DeviceModel.GetParameter<ITeachModeParameter>();
    }

    private void InitTeachQualityParameter()
    {
        if (!DeviceModel.HasParameter<ITeachQualityParameter>())
        {
            return;
        }

        _teachQualityParameter = DeviceModel.GetParameter<ITeachQualityParameter>();
    }

    /// <summary>
    /// Requires the generic teach point offset parameter to exist; otherwise TeachPointOffsetVm
    /// stays null.
    /// </summary>
    private void InitTeachPointOffsetParameter()
    {
        if (!DeviceModel.HasParameter<ITeachPointOffsetParameter>())
        {
            return;
        }

        ITeachPointOffsetParameter teachPointOffsetParameter = null;
        // Ssc1 and Ssc2 prefer a channel-specific offset parameter. Ssc3 has no case, so for
        // example an Ssc3 panel falls straight through to the generic parameter.
        switch (SscType)
        {
            case SscType.Ssc1:
                if (DeviceModel.HasParameter<ISsc1TeachPointOffsetParameter>())
                {
                    teachPointOffsetParameter = DeviceModel.GetParameter<Ssc1TeachPointOffsetParameter>();
                }
                break;
            case SscType.Ssc2:
                if (DeviceModel.HasParameter<ISsc2TeachPointOffsetParameter>())
                {
                    teachPointOffsetParameter = DeviceModel.GetParameter<Ssc2TeachPointOffsetParameter>();
                }
                break;
        }

        // Used whenever the channel-specific lookup left the variable null.
        teachPointOffsetParameter ??= DeviceModel.GetParameter<TeachPointOffsetParameter>(); //Fallback to TeachPoint offset parameter

        TeachPointOffsetVm = new NumericBoxViewModel(teachPointOffsetParameter);
    }

    /// <summary>
    /// The first set point is fetched without a presence check. The second is fetched only when two
    /// set points are being taught; otherwise _setPoint2Parameter keeps its previous value, which
    /// is null at construction, so SetPoint2IsAvailable is false.
    /// </summary>
    private void InitSetPointParameters()
    {
        switch (SscType)
        {
            case SscType.Ssc1:
                _setPoint1Parameter = DeviceModel.GetParameter<ISsc1SetPoint1Parameter>();
                if (TwoSetPointsAreOnTeaching)
                {
                    _setPoint2Parameter = DeviceModel.GetParameter<ISsc1SetPoint2Parameter>();
                }

                break;
            case SscType.Ssc2:
                _setPoint1Parameter = DeviceModel.GetParameter<ISsc2SetPoint1Parameter>();
                if (TwoSetPointsAreOnTeaching)
                {
                    _setPoint2Parameter = DeviceModel.GetParameter<ISsc2SetPoint2Parameter>();
                }

                break;
            case SscType.Ssc3:
                _setPoint1Parameter = DeviceModel.GetParameter<ISsc3SetPoint1Parameter>();
                if (TwoSetPointsAreOnTeaching)
                {
                    _setPoint2Parameter = DeviceModel.GetParameter<ISsc3SetPoint2Parameter>();
                }

                break;
            // An SscType outside the three channels throws here, during construction.
            default:
                throw new ArgumentOutOfRangeException(nameof(SscType));
        }
    }

    /// <summary>
    /// The title reads "Switch point 1:" only when a teach mode parameter exists and single-point
    /// mode is off. Without a teach mode parameter it is "Switch point:".
    /// </summary>
    private string CreateSetPoint1Title()
    {
        if (_teachModeParameter is not null && false == _teachModeParameter.SinglePointIsActive())
        {
            return "Switch point 1:";
        }

        return "Switch point:";
    }

    /// <summary>
    /// Reloads parameters and buttons for a newly selected set point and rebinds the value
    /// handlers.
    /// </summary>
    private void OnSelectedSpChanged(SetPointType newSpType)
    {
        SelectedSpType = newSpType;

        // Handlers are removed from the current instances before reloading, because the reload can
        // replace them and the old instances would otherwise keep calling into this view model.
        _setPoint1Parameter.UnsubscribeValueChanged(SetPoint1Parameter_ValueChanged);
        _setPoint2Parameter.UnsubscribeValueChanged(SetPoint2Parameter_ValueChanged);
        _teachPoint1Parameter.UnsubscribeValueChanged(TeachPoint1Parameter_ValueChanged);
        _teachPoint2Parameter.UnsubscribeValueChanged(TeachPoint2Parameter_ValueChanged);

        InitSetPointParameters();
        InitTeachPointParameters();
        // Rebuilding the buttons lets the subclass react to the new SelectedSpType.
        InitTeachButtons();

        _setPoint1Parameter.SubscribeValueChanged(SetPoint1Parameter_ValueChanged);
        _setPoint2Parameter.SubscribeValueChanged(SetPoint2Parameter_ValueChanged);
        _teachPoint1Parameter.SubscribeValueChanged(TeachPoint1Parameter_ValueChanged);
        _teachPoint2Parameter.SubscribeValueChanged(TeachPoint2Parameter_ValueChanged);

        // All eight title and value texts are announced, because any of the reloaded parameters
        // may have changed.
        NotifyOfPropertyChange(nameof(SetPoint1Title));
        NotifyOfPropertyChange(nameof(SetPoint1ValueText));
        NotifyOfPropertyChange(nameof(SetPoint2Title));
        NotifyOfPropertyChange(nameof(SetPoint2ValueText));
        NotifyOfPropertyChange(nameof(TeachPoint1Title));
        NotifyOfPropertyChange(nameof(TeachPoint1ValueText));
        NotifyOfPropertyChange(nameof(TeachPoint2Title));
        NotifyOfPropertyChange(nameof(TeachPoint2ValueText));
    }

    private void TeachFlagSp1Tp1Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => OnTeachFlagSp1Tp1ParameterChanged();
    private void TeachFlagSp1Tp2Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => OnTeachFlagSp1Tp2ParameterChanged();
    private void TeachFlagSp2Tp1Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => OnTeachFlagSp2Tp1ParameterChanged();
    private void TeachFlagSp2Tp2Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => OnTeachFlagSp2Tp2ParameterChanged();
    private void ActualTeachStateParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => OnTeachStateParameterChanged();

    private void SetPointSelectionVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only changes to SelectedSetPoint trigger a reload; other property changes are ignored.
        if (e.PropertyName.Equals(nameof(SetPointSelectionViewModel.SelectedSetPoint)))
        {
            OnSelectedSpChanged(SetPointSelectionVm.SelectedSetPoint);
        }
    }

    private void SetPoint1Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => UpdateSp1ValueText();
    private void SetPoint2Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => UpdateSp2ValueText();
    private void TeachPoint1Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => UpdateTp1ValueText();
    private void TeachPoint2Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => UpdateTp2ValueText();
    private void TeachFlagSp1Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => OnTeachFlagSp1ParameterChanged();
    private void TeachFlagSp2Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => OnTeachFlagSp2ParameterChanged();
    private void TeachQualityParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => UpdateQualityText();

    private void UpdateSp1ValueText()
    {
        NotifyOfPropertyChange(nameof(SetPoint1ValueText));
    }

    private void UpdateSp2ValueText()
    {
        NotifyOfPropertyChange(nameof(SetPoint2ValueText));
    }

    private void UpdateTp1ValueText()
    {
        NotifyOfPropertyChange(nameof(TeachPoint1ValueText));
    }

    private void UpdateTp2ValueText()
    {
        NotifyOfPropertyChange(nameof(TeachPoint2ValueText));
    }

    private void UpdateQualityText()
    {
        NotifyOfPropertyChange(nameof(TeachQualityText));
    }

    /// <summary>
    /// Formats the scaled value with the parameter's number format and appends the unit description
    /// after a space. For example, a value formatted as "12.5" with unit description "mm" gives
    /// "12.5 mm"; a null parameter gives an empty string.
    /// </summary>
    private static string CreateValueTextFor(INumericParameter parameter)
    {
        return parameter is not null ? $"{parameter.ScaledValue.ToNumberString(parameter.NumberFormat)} {parameter.Unit.GetDescription()}" : string.Empty;
    }

    /// <summary>
    /// Returns the panel to its idle layout: only the first teach button is enabled, both result
    /// flags are cleared and both buttons are set to false. Clearing _lastProcessedTeachState makes
    /// the next UpdateOnActivation reprocess the teach state.
    /// </summary>
    protected void ResetStatesToDefault() {
        ApplyTeachIsEnabled = false;
        CancelTeachIsEnabled = false;
        TeachButton1IsEnabled = true;
        TeachButton2IsEnabled = false;

        TeachSucceeded = false;
        TeachFailed = false;

        _lastProcessedTeachState = null;
        
        TeachButton1Vm.SetStateToFalse();
        TeachButton2Vm.SetStateToFalse();
    }
}
