/*
 * Runs a two-button dynamic teach flow on a Stateless state machine. The flow goes from StartTeach
 * to StopTeach, then to Succeeded, to Failed, or to an apply step when the device supports dynamic
 * teach for two set points. The change handlers for the teach state parameter and the optional SP1
 * teach flag turn device reports into machine events. OnStateMachineChanged maps the current state
 * onto button, cancel and outcome flags. Separate state handlers built in InitTeachButtons drive
 * each button's own state display. The start and stop commands come from whichever dynamic teach
 * commands the device model has attached.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState;
using Stateless;
using Commands = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using StateHandler = Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState.StateHandler;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachViewModels
{
    public class DynamicTeachViewModel : TeachBaseViewModel, IDisposable
    {
        private const TeachStates SucceededState = TeachStates.Succeeded;
        private const TeachStates FailedState = TeachStates.Failed;
        private const TeachStates StartTeachState = TeachStates.StartTeach;
        private const TeachStates StopTeachState = TeachStates.StopTeach;

        public DynamicTeachViewModel
            (
            IDeviceModel deviceModel,
            SscType sscType,
            IHintTextCollection hintTextCollection,
            Common.HelpTip.IHelpTipService helpTipService,
            Common.Notifications.INotificationService notificationService)
            : base
                (
                deviceModel,
                sscType,
                hintTextCollection,
                helpTipService,
                notificationService)
        {
        }

        public override string DisplayName => "Dynamic";

        protected override bool SetPointSelectionIsNeeded => false;

        /// <summary>
        /// Queried from the device model on every read. InitStateMachine reads it while
        /// configuring, so whether the apply step exists is fixed when the machine is built.
        /// </summary>
        public override bool ApplyTeachIsSupported => DeviceModel.HasDynamicTeachForTwoSetPoints();

        protected override void InitStateMachine()
        {
            StateMachine = new StateMachine<TeachStates, TeachEvents>(TeachStates.StartTeach);

            // Canceled is ignored here because Stateless throws on an unhandled trigger, and an
            // idle report can arrive while no teach is running.
            StateMachine.Configure(TeachStates.StartTeach)
                .Permit(TeachEvents.Started, TeachStates.StopTeach)
                .Ignore(TeachEvents.Canceled);

            // The Stopped target is picked once: the apply state if supported, otherwise Succeeded
            // directly. Started is ignored so repeated wait-for-command reports are harmless.
            StateMachine.Configure(TeachStates.StopTeach)
                .Permit(TeachEvents.Stopped, ApplyTeachIsSupported ? ApplyTeachState : TeachStates.Succeeded)
                .Permit(TeachEvents.Canceled, TeachStates.StartTeach)
                .Permit(TeachEvents.Failed, TeachStates.Failed)
                .Ignore(TeachEvents.Started);

            StateMachine.Configure(TeachStates.Succeeded)
                .Permit(TeachEvents.Restarted, TeachStates.StartTeach);

            StateMachine.Configure(TeachStates.Failed)
                .Permit(TeachEvents.Restarted, TeachStates.StartTeach);

            // Without apply support the apply state is never configured or reached.
            if (ApplyTeachIsSupported)
            {
                // Repeated Started and Stopped reports are ignored while waiting for the apply
                // step.
                StateMachine.Configure(ApplyTeachState)
                    .Permit(TeachEvents.Canceled, TeachStates.StartTeach)
                    .Permit(TeachEvents.Applied, TeachStates.Succeeded)
                    .Permit(TeachEvents.Failed, TeachStates.Failed)
                    .Ignore(TeachEvents.Started)
                    .Ignore(TeachEvents.Stopped);
            }
        }

        protected override void InitTeachButtons()
        {
            // Button 1 follows the actual teach state against StopTeach, with falling-edge
            // hysteresis delayed by TeachButtonStateDelayTimeMs.
            var stateEnumHandler = new StateHandler.StateEnumHysteresisHandler
                (
                    ActualTeachStateParameter,
                    TeachStateParameter.States.StopTeach,
                    TeachButtonStateDelayTimeMs,
                    StateHandler.HysteresisMode.OnFallingEdge);

            TeachButton1Vm = new TeachButtonWithStateHandlerViewModel
                (
                GetStartTeachCommand(),
                stateEnumHandler);

            StateHandler.IStateHandler teachButton2StateHandler;
            // With an SP1 flag, button 2 needs both the flag and the same hysteresis check to be
            // true. Without one, it tracks the Idle and Sp1Succeeded states through a resettable
            // handler.
            if (TeachFlagSp1Parameter != null)
            {
                teachButton2StateHandler =
                    new StateHandler.StateLogicalAndCollectionHandler
                        (
                        new System.Collections.Generic.List<StateHandler.IStateHandler>
                        {
                            new StateHandler.StateBooleanHandler(TeachFlagSp1Parameter),
                            new StateHandler.StateEnumHysteresisHandler
                                (
                                ActualTeachStateParameter,
                                TeachStateParameter.States.StopTeach,
                                TeachButtonStateDelayTimeMs,
                                StateHandler.HysteresisMode.OnFallingEdge)
                        });
            }
            else
            {
                teachButton2StateHandler =
                    new StateHandler.StateEnumResettableHandler
                        (
                        ActualTeachStateParameter,
                        new System.Collections.Generic.List<Enum>
                        {
                            TeachStateParameter.States.Idle,
                            TeachStateParameter.States.Sp1Succeeded,
                        },
                        TeachButtonStateDelayTimeMs);
            }

            TeachButton2Vm = new TeachButtonWithStateHandlerViewModel
                (
                GetStopTeachCommand(),
                teachButton2StateHandler);
        }

        protected override void OnStateMachineChanged()
        {
            base.OnStateMachineChanged();

            // Cancel stays available in Succeeded and Failed as well as during teaching.
            CancelTeachIsEnabled = StateMachine.State != TeachStates.StartTeach;

            TeachButton1IsEnabled = StateMachine.State == TeachStates.StartTeach;

            // Button 2 serves both the stop and apply steps. Without apply support only StopTeach
            // can make this true.
            TeachButton2IsEnabled = StateMachine.State == TeachStates.StopTeach
                                    || StateMachine.State == ApplyTeachState;

            TeachSucceeded = StateMachine.State == TeachStates.Succeeded;

            TeachFailed = StateMachine.State == TeachStates.Failed;

            // Without apply support ApplyTeachIsEnabled is left unchanged.
            if (ApplyTeachIsSupported)
                ApplyTeachIsEnabled = (StateMachine.State == ApplyTeachState);
        }

        protected override void OnTeachStateParameterChanged()
        {
            // The first matching check wins. A two-set-point success maps to Applied only when
            // apply is supported; otherwise it falls through to the Sp1Succeeded check.
            if (ActualTeachStateParameter.WaitForCommandStateIsActive())
                StateMachine.Fire(TeachEvents.Started);
            else if (ActualTeachStateParameter.IdleStateIsActive())
                StateMachine.Fire(TeachEvents.Canceled);
            else if (ActualTeachStateParameter.ErrorStateIsActive())
                StateMachine.Fire(TeachEvents.Failed);
            else if (ActualTeachStateParameter.Sp1Sp2SucceededStateIsActive() &&
                     ApplyTeachIsSupported)
                StateMachine.Fire(TeachEvents.Applied);
            else if (ActualTeachStateParameter.Sp1SucceededStateIsActive())
                StateMachine.Fire(TeachEvents.Stopped);

            // The base handler runs only after the machine has been fired.
            base.OnTeachStateParameterChanged();
        }

        protected override void OnTeachFlagSp1ParameterChanged()
        {
            // A false value returns early, which also skips the base handler.
            if (TeachFlagSp1Parameter.Value == false)
                return;

            // In StopTeach this moves to the apply state or Succeeded. In the apply state it is
            // ignored.
            StateMachine.Fire(TeachEvents.Stopped);

            base.OnTeachFlagSp1ParameterChanged();
        }

        private IDeviceCommand GetStartTeachCommand()
        {
            // The general start command is preferred over the SP1-specific one. If neither is
            // attached, InitTeachButtons fails with this exception.
            if (DeviceModel.IsCommandAttached<Commands.IDynamicTeachStartCommand>())
                return DeviceModel.GetCommand<Commands.IDynamicTeachStartCommand>();

            if (DeviceModel.IsCommandAttached<Commands.IDynamicTeachSp1StartCommand>())
                return DeviceModel.GetCommand<Commands.IDynamicTeachSp1StartCommand>();

            throw new InvalidOperationException("DeviceModel does not support any start teach command.");
        }

        private IDeviceCommand GetStopTeachCommand()
        {
            // The stop command is chosen in the same order as the start command: the general
            // command first, then the SP1-specific one.
            if (DeviceModel.IsCommandAttached<Commands.IDynamicTeachStopCommand>())
                return DeviceModel.GetCommand<Commands.IDynamicTeachStopCommand>();

            if (DeviceModel.IsCommandAttached<Commands.IDynamicTeachSp1StopCommand>())
                return DeviceModel.GetCommand<Commands.IDynamicTeachSp1StopCommand>();

            throw new InvalidOperationException("DeviceModel does not support any stop teach command.");
        }
    }
}
