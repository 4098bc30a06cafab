/*
 * Runs a two-button dynamic teach. Button 1 sends the start-teach command and button 2 sends the
 * stop-teach command; subclasses supply both commands. Changes to the device's teach-state
 * parameter fire events into a Stateless state machine that moves through StartTeach, StopTeach,
 * Succeeded, Failed and, when supported, ApplyTeach. After each transition, OnStateMachineChanged
 * sets the button, cancel and result flags from the new state. Dispose and OnActivateAsync use the
 * button view models, so InitTeachButtons must have run first.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler;
using Stateless;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;

/// <summary>
/// View model template containing 2 teach buttons for dynamic teach functionality.
/// Abstract class.
/// </summary>
public abstract class DynamicTeachViewModelBase : TeachBaseViewModel
{
    //// Init states
    private const TeachStates SucceededState = TeachStates.Succeeded;
    private const TeachStates FailedState = TeachStates.Failed;
    private const TeachStates StartTeachState = TeachStates.StartTeach;
    private const TeachStates StopTeachState = TeachStates.StopTeach;

    /// <inheritdoc/>
    public override abstract string DisplayName { get; }

    /// <inheritdoc/>
    protected abstract IDeviceCommand GetStartTeachCommand();

    /// <inheritdoc/>
    protected abstract IDeviceCommand GetStopTeachCommand();

    /// <inheritdoc/>
    protected DynamicTeachViewModelBase(
        IDeviceModel deviceModel,
        SscType sscType,
        IHintTextCollection hintTextCollection,
        IHelpTipService helpTipService,
        INotificationService notificationService)
        : base(deviceModel, sscType, hintTextCollection, helpTipService, notificationService)
    {
    }

    /// <inheritdoc/>
    protected override bool SetPointSelectionIsNeeded => false;

    /// <inheritdoc/>
    public override bool ApplyTeachIsSupported => DeviceModel.HasCommand<IApplyTeachCommand>() && DeviceModel.HasDynamicTeachSp1Sp2Functions();

    /// <inheritdoc/>
    public override void Dispose()
    {
        // Detaches the handler attached in InitTeachButtons, so the button view model's event no
        // longer keeps a reference to this instance.
        TeachButton1Vm.CommandSent -= TeachButton1Vm_CommandSent;

        base.Dispose();
    }

    /// <inheritdoc/>
    protected override Task OnActivateAsync(CancellationToken cancellationToken)
    {
        // Resets the stop button's state on each activation, before the base activation continues.
        TeachButton2Vm.SetStateToFalse();

        return base.OnActivateAsync(cancellationToken);
    }

    /// <inheritdoc/>
    protected override void InitStateMachine()
    {
        // The machine starts in StartTeach, so at first only button 1 is enabled and cancel is
        // disabled.
        StateMachine = new StateMachine<TeachStates, TeachEvents>(StartTeachState);

        // Only Started leaves StartTeach. The listed events are ignored because Stateless throws
        // on a trigger that is neither permitted nor ignored, and device notifications can arrive
        // in any order.
        StateMachine.Configure(StartTeachState)
            .Permit(TeachEvents.Started, StopTeachState)
            .Ignore(TeachEvents.Canceled)
            .Ignore(TeachEvents.Failed)
            .Ignore(TeachEvents.Applied)
            .Ignore(TeachEvents.Stopped)
            .Ignore(TeachEvents.Succeeded)
            .Ignore(TeachEvents.SucceededConfigureApply);

        // ApplyTeachIsSupported is read once, here, so the target of Stopped is fixed when the
        // machine is built. With apply support, Stopped leads to ApplyTeach; without it, Stopped
        // leads straight to Succeeded.
        StateMachine.Configure(StopTeachState)
            .Permit(TeachEvents.Applied, SucceededState)
            .Permit(TeachEvents.Stopped, ApplyTeachIsSupported ? ApplyTeachState : SucceededState)
            .Permit(TeachEvents.Canceled, StartTeachState)
            .Permit(TeachEvents.Failed, FailedState)
            .Permit(TeachEvents.Succeeded, SucceededState)
            .Permit(TeachEvents.SucceededConfigureApply, ApplyTeachState)
            .Ignore(TeachEvents.Started);

        // Succeeded and Failed are left only through Restarted, which returns to StartTeach.
        StateMachine.Configure(SucceededState)
            .Permit(TeachEvents.Restarted, StartTeachState)
            .Ignore(TeachEvents.Failed)
            .Ignore(TeachEvents.Succeeded)
            .Ignore(TeachEvents.SucceededConfigureApply);

        StateMachine.Configure(FailedState)
            .Permit(TeachEvents.Restarted, StartTeachState)
            .Ignore(TeachEvents.Applied);

        // The ApplyTeach state gets its transitions only when the device has the apply command and
        // the dynamic SP1/SP2 functions.
        if (ApplyTeachIsSupported)
        {
            // From ApplyTeach, Canceled returns to the start, Applied succeeds and Failed fails.
            // Repeated Started or Stopped events are ignored.
            StateMachine.Configure(ApplyTeachState)
                .Permit(TeachEvents.Canceled, StartTeachState)
                .Permit(TeachEvents.Applied, SucceededState)
                .Permit(TeachEvents.Failed, FailedState)
                .Ignore(TeachEvents.Started)
                .Ignore(TeachEvents.Stopped)
                .Ignore(TeachEvents.SucceededConfigureApply);
        }
    }

    /// <inheritdoc/>
    protected override void InitTeachButtons()
    {
        // type1
        var startTeachVisibilityState = new StateEnumHysteresisHandler(ActualTeachStateParameter, TeachStateParameter.States.ReadyToRun, TeachButtonStateDelayTimeMs, HysteresisMode.OnFallingEdge);
        // Button 1's visibility follows the ReadyToRun teach state, applying
        // TeachButtonStateDelayTimeMs hysteresis on the falling edge.
        TeachButton1Vm = new TeachButtonWithStateHandlerViewModel(GetStartTeachCommand(), startTeachVisibilityState);
        // Disables button 1 as soon as its command is sent, before the device's state change
        // reaches the state machine.
        TeachButton1Vm.CommandSent += TeachButton1Vm_CommandSent;

        // type2
        IStateHandler stopTeachVisibilityState;
        // Picks the stop button's visibility rule in three cases. If the SP1 teach flag exists,
        // the flag AND ReadyToRun must both hold. If either TP flag is missing, the teach state
        // must be Idle or WaitForCommand. Otherwise the third rule below applies.
        if (TeachFlagSp1Parameter is not null)
        {
            //// type1: (All IO-Link V1.1 sensors)
            stopTeachVisibilityState = new LogicalStateCollectionHandler(
                new List<IStateHandler>
                {
                    new TeachStateHandler(TeachFlagSp1Parameter),
                    new StateEnumHysteresisHandler(ActualTeachStateParameter, TeachStateParameter.States.ReadyToRun, TeachButtonStateDelayTimeMs, HysteresisMode.OnFallingEdge),
                },
                Logic.And);
        }
        else if (TeachFlagSp1Tp1Parameter is null || TeachFlagSp1Tp2Parameter is null)
        {
            stopTeachVisibilityState = new EnumStateHandler(
                ActualTeachStateParameter,
                new List<Enum> { TeachStateParameter.States.Idle, TeachStateParameter.States.WaitForCommand });
        }
        else
        {
            //// type2: (OPDH-sensors)
            var sp1tp1Tp2 = new TwoParameterStateHandler(TeachFlagSp1Tp1Parameter, TeachFlagSp1Tp2Parameter, Logic.And);
            var activeStates = new EnumStateHandler(ActualTeachStateParameter, new List<Enum>() { TeachStateParameter.States.Idle, TeachStateParameter.States.WaitForCommand });

            // The button is visible when both TP flags are set, or else when the teach state is
            // Idle or WaitForCommand.
            stopTeachVisibilityState = new LogicalStateCollectionHandler(new List<IStateHandler> { sp1tp1Tp2, activeStates }, Logic.Or);
        }

        TeachButton2Vm = new TeachButtonWithStateHandlerViewModel(GetStopTeachCommand(), stopTeachVisibilityState);
    }

    /// <inheritdoc/>
    protected override void OnStateMachineChanged()
    {
        // Calls the base first, so the flags set below take precedence over anything the base
        // sets.
        base.OnStateMachineChanged();

        // For example, in StopTeach cancel and button 2 are enabled, button 1 is disabled, and
        // neither the success nor the failure flag is set.
        CancelTeachIsEnabled = StateMachine.State != StartTeachState;
        TeachButton1IsEnabled = StateMachine.State == StartTeachState;
        // Button 2 stays enabled in ApplyTeach as well as in StopTeach.
        TeachButton2IsEnabled = StateMachine.State == StopTeachState || StateMachine.State == ApplyTeachState;
        TeachSucceeded = StateMachine.State == SucceededState;
        TeachFailed = StateMachine.State == FailedState;

        if (ApplyTeachIsSupported)
        {
            // When apply is unsupported, ApplyTeachIsEnabled is left unchanged.
            ApplyTeachIsEnabled = StateMachine.State == ApplyTeachState;
        }
    }

    /// <inheritdoc/>
    protected override void OnTeachStateParameterChanged()
    {
        // Checks WaitForCommand, then Idle, then Error, and fires only the first match. Any other
        // teach state fires nothing. For example, WaitForCommand fires Started, which moves
        // StartTeach to StopTeach and is ignored once in StopTeach.
        if (ActualTeachStateParameter.WaitForCommandStateIsActive())
        {
            StateMachine.Fire(TeachEvents.Started);
        }
        else if (ActualTeachStateParameter.IdleStateIsActive())
        {
            StateMachine.Fire(TeachEvents.Canceled);
        }
        else if (ActualTeachStateParameter.ErrorStateIsActive())
        {
            StateMachine.Fire(TeachEvents.Failed);
        }

        // The base handler runs after the event has been fired, so it already sees the new machine
        // state.
        base.OnTeachStateParameterChanged();
    }

    /// <summary>
    /// Disables button 1 directly, independent of the state machine, until the next
    /// OnStateMachineChanged recomputes the flag.
    /// </summary>
    private void TeachButton1Vm_CommandSent(object sender, EventArgs e) => TeachButton1IsEnabled = false;
}
