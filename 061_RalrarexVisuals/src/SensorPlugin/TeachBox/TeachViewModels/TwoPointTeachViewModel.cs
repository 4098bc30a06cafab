/*
 * Drives the static two-point teach with a state machine that goes from teaching point 1 through
 * teaching point 2 to the apply step and ends in succeeded or failed. Device parameter changes
 * become events: the teach flags of the two points fire taught or not-taught events, and the teach
 * state parameter fires canceled, failed or applied. After each state change, the button enable
 * flags and the success and failure flags are derived from the current state. Two buttons show the
 * two points' teach flags through boolean handlers.
 */
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachViewModels
{
    public class TwoPointTeachViewModel : TeachBaseViewModel
    {
        /// <summary>
        /// The new modifier hides base members of the same names inside this class; ApplyTeachState
        /// is still taken from the base.
        /// </summary>
        private new const TeachStates SucceededState = TeachStates.Succeeded;
        private new const TeachStates FailedState = TeachStates.Failed;
        private new const TeachStates TeachTp1State = TeachStates.TeachTp1;
        private new const TeachStates TeachTp2State = TeachStates.TeachTp2;

        public TwoPointTeachViewModel(IDeviceModel deviceModel, SscType sscType, IHintTextCollection hintTextCollection, IHelpTipService helpTipService, INotificationService notificationService)
            : base(deviceModel, sscType, hintTextCollection, helpTipService, notificationService)
        {
        }

        public override string DisplayName => "Static 2-Point";

        public override bool ApplyTeachIsSupported => true;

        // Set this parameter false, if you want to hide the set point selection
        protected override bool SetPointSelectionIsNeeded => DeviceModel.IsParameterAttached<ISsc1SetPoint2Parameter>();


        /// <summary>
        /// Stateless by default throws when a state receives an event it neither permits nor
        /// ignores, so the Ignore entries keep expected device reports in a state from raising.
        /// </summary>
        protected override void InitStateMachine()
        {
            StateMachine = new Stateless.StateMachine<TeachStates, TeachEvents>(TeachTp1State);

            // At point 1, a taught flag moves on to point 2. A cleared flag of either point or a
            // cancel report leaves the state unchanged.
            StateMachine.Configure(TeachTp1State)
                .Permit(TeachEvents.TaughtTp1, TeachTp2State)
                .Permit(TeachEvents.Failed, FailedState)
                .Ignore(TeachEvents.NotTaughtTp1)
                .Ignore(TeachEvents.NotTaughtTp2)
                .Ignore(TeachEvents.Canceled);

            // At point 2, a cleared point-1 flag or a cancel returns to point 1, and teaching
            // point 2 moves on to apply. A repeated TaughtTp1 is ignored.
            StateMachine.Configure(TeachTp2State)
                .Permit(TeachEvents.TaughtTp2, ApplyTeachState)
                .Permit(TeachEvents.NotTaughtTp1, TeachTp1State)
                .Permit(TeachEvents.Canceled, TeachTp1State)
                .Permit(TeachEvents.Failed, FailedState)
                .Ignore(TeachEvents.TaughtTp1);

            // In the apply step, a succeeded report finishes the teach. A cleared flag returns to
            // the point that lost it; for example, NotTaughtTp2 goes back to point 2 while point 1
            // stays taught.
            StateMachine.Configure(ApplyTeachState)
                .Permit(TeachEvents.Applied, SucceededState)
                .Permit(TeachEvents.Failed, FailedState)
                .Permit(TeachEvents.Canceled, TeachTp1State)
                .Permit(TeachEvents.NotTaughtTp1, TeachTp1State)
                .Permit(TeachEvents.NotTaughtTp2, TeachTp2State)
                .Ignore(TeachEvents.TaughtTp1)
                .Ignore(TeachEvents.TaughtTp2);

            // After success or failure only Restarted leaves the state. Flags that clear once the
            // device resets, and later idle or error reports, are ignored.
            StateMachine.Configure(SucceededState)
                .Permit(TeachEvents.Restarted, TeachTp1State)
                .Ignore(TeachEvents.NotTaughtTp1)
                .Ignore(TeachEvents.NotTaughtTp2)
                .Ignore(TeachEvents.Canceled);

            // Same as the succeeded state, except that a repeated Failed report is also ignored.
            StateMachine.Configure(FailedState)
                .Permit(TeachEvents.Restarted, TeachTp1State)
                .Ignore(TeachEvents.NotTaughtTp1)
                .Ignore(TeachEvents.NotTaughtTp2)
                .Ignore(TeachEvents.Canceled)
                .Ignore(TeachEvents.Failed);
        }

        /// <summary>
        /// Each button sends the teach command of its point and shows that point's teach flag
        /// through a boolean handler.
        /// </summary>
        protected override void InitTeachButtons()
        {
            var stateHandler1 = new TeachButtonWithState.StateHandler.StateBooleanHandler((DeviceModel.GetParameter<ITeachFlagSp1Tp1Parameter>()));
            TeachButton1Vm = new TeachButtonWithState.TeachButtonWithStateHandlerViewModel((DeviceModel.GetCommand<ITeachSp1Tp1Command>()), stateHandler1);

            var stateHandler2 = new TeachButtonWithState.StateHandler.StateBooleanHandler((DeviceModel.GetParameter<ITeachFlagSp1Tp2Parameter>()));
            TeachButton2Vm = new TeachButtonWithState.TeachButtonWithStateHandlerViewModel((DeviceModel.GetCommand<ITeachSp1Tp2Command>()), stateHandler2);
        }

        /// <summary>
        /// The three checks are independent, so one parameter change can fire several events, in
        /// the order canceled, failed, applied. Applied is fired with FireAsync and not awaited,
        /// unlike the others, and the base handler runs last.
        /// </summary>
        protected override void OnTeachStateParameterChanged()
        {
            if (ActualTeachStateParameter.IdleStateIsActive())
            {
                StateMachine.Fire(TeachEvents.Canceled);
            }

            if (ActualTeachStateParameter.ErrorStateIsActive())
            {
                StateMachine.Fire(TeachEvents.Failed);
            }

            if (ActualTeachStateParameter.Sp1SucceededStateIsActive())
            {
                StateMachine.FireAsync(TeachEvents.Applied);
            }

            base.OnTeachStateParameterChanged();
        }

        protected override void OnTeachFlagSp1Tp1ParameterChanged()
        {
            // True fires TaughtTp1 and false fires NotTaughtTp1; whether either one has an effect
            // depends on the current state as configured above.
            StateMachine.Fire(TeachFlagSp1Tp1Parameter.Value ? TeachEvents.TaughtTp1 : TeachEvents.NotTaughtTp1);

            base.OnTeachFlagSp1Tp1ParameterChanged();
        }

        protected override void OnTeachFlagSp1Tp2ParameterChanged()
        {
            // True fires TaughtTp2 and false fires NotTaughtTp2, which the apply state uses to
            // fall back to point 2.
            StateMachine.Fire(TeachFlagSp1Tp2Parameter.Value ? TeachEvents.TaughtTp2 : TeachEvents.NotTaughtTp2);

            base.OnTeachFlagSp1Tp2ParameterChanged();
        }

        /// <summary>
        /// Example: at point 2, Cancel and button 2 are enabled while Apply and button 1 are
        /// disabled; in the apply step, Apply, Cancel and button 2 are enabled. In succeeded or
        /// failed, Cancel and button 2 stay enabled, because those checks only compare against
        /// point 1.
        /// </summary>
        protected override void OnStateMachineChanged()
        {
            base.OnStateMachineChanged();

            ApplyTeachIsEnabled = StateMachine.State == ApplyTeachState;
            CancelTeachIsEnabled = StateMachine.State != TeachTp1State;
            TeachButton1IsEnabled = StateMachine.State == TeachTp1State;
            TeachButton2IsEnabled = StateMachine.State != TeachTp1State;

            TeachSucceeded = StateMachine.State == SucceededState;
            TeachFailed = StateMachine.State == FailedState;
        }
    }
}
