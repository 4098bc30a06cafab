/*
 * Runs the static two-point teach of set point 1 for a special case, adding to its base view
 * model. It wires two teach buttons to device commands and state handlers, and turns changes in
 * the two teach flags and the teach state into state machine events. Skip flags swallow the first
 * flag notification after init or activation when points are already taught. A cancel or
 * activation makes the next teach state change fire Canceled and reset instead of being handled
 * normally. InitTeachButtons must run before any flag handler, because those handlers use the
 * state handlers it creates.
 */
using System.Threading.Tasks;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels.SpecialCase
{
    /// <summary>
    ///     For TypeId = SignalPostprocessingType.TwoPointTwoPoint || TypeId = SignalPostprocessingType.Units.
    /// </summary>
    public class TwoPointTeachSp1SpecialCaseViewModel : TwoPointTeachSp1ViewModel
    {
        #region Private Fields

        /// <summary>
        /// Set by CancelTeachAsync and UpdateOnActivation, then read and cleared by the next
        /// OnTeachStateParameterChanged, which fires Canceled and returns early.
        /// </summary>
        private bool _resetActivated;

        private SpecialTeachStateHandler _teachStateHandlerTeachButtonTp1;

        private SpecialTeachStateHandler _teachStateHandlerTeachButtonTp2;

        /// <summary>
        /// Starts true, so the first Tp1 flag notification is ignored; InitTeachButtons and
        /// SetFlagForUiUpdates can set it again.
        /// </summary>
        private bool _skipFirstTeachFlagTp1ParameterChanged = true;

        private bool _skipFirstTeachFlagTp2ParameterChanged = true;

        #endregion Private Fields

        #region Public Constructors

        public TwoPointTeachSp1SpecialCaseViewModel(IDeviceModel deviceModel,
            SscType sscType,
            IHintTextCollection hintTextCollection,
            IHelpTipService helpTipService,
            INotificationService notificationService) : base(deviceModel, sscType, hintTextCollection, helpTipService, notificationService)
        {
        }

        public override void RestartButtonPressed()
        {
            // With the remembered Tp2 state cleared, a later "Tp1 taught, Tp2 not" fires
            // Tp1Started instead of NotTaughtTp1Tp2.
            _lastProcessedTeachFlagSp1Tp2State = false;

            base.RestartButtonPressed();
        }

        public override async Task CancelTeachAsync()
        {
            // Both remembered flags are cleared as well, so no earlier flag state steers events
            // after the cancel.
            _resetActivated = true;
            _lastProcessedTeachFlagSp1Tp1State = false;
            _lastProcessedTeachFlagSp1Tp2State = false;

            await base.CancelTeachAsync();
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override void InitTeachButtons()
        {
            _teachStateHandlerTeachButtonTp1 = new SpecialTeachStateHandler(
                DeviceModel.GetParameter<ITeachFlagSp1Tp1Parameter>(),
                ActualTeachStateParameter);

            TeachButton1Vm = new TeachButtonWithStateHandlerViewModel(
                DeviceModel.GetCommand<ITeachSp1Tp1Command>(),
                _teachStateHandlerTeachButtonTp1);

            _teachStateHandlerTeachButtonTp2 = new SpecialTeachStateHandler(
                DeviceModel.GetParameter<ITeachFlagSp1Tp2Parameter>(),
                ActualTeachStateParameter);

            TeachButton2Vm = new TeachButtonWithStateHandlerViewModel(
                DeviceModel.GetCommand<ITeachSp1Tp2Command>(),
                _teachStateHandlerTeachButtonTp2);

            var isTp1Taught = TeachFlagSp1Tp1Parameter.Value;
            var isTp2Taught = TeachFlagSp1Tp2Parameter.Value;
            // Set point 1 has already succeeded with both points taught, so both buttons show as
            // not active and the next change of each flag is skipped instead of driving the state
            // machine again.
            if (ActualTeachStateParameter.Sp1SucceededStateIsActive() && isTp1Taught && isTp2Taught)
            {
                TeachButton1Vm.SetStateToFalse();
                TeachButton2Vm.SetStateToFalse();

                _skipFirstTeachFlagTp1ParameterChanged = true;
                _skipFirstTeachFlagTp2ParameterChanged = true;
            }
        }

        protected override void OnTeachFlagSp1Tp1ParameterChanged()
        {
            // Only one notification is swallowed, because the flag resets itself before returning.
            if (_skipFirstTeachFlagTp1ParameterChanged)
            {
                _skipFirstTeachFlagTp1ParameterChanged = false;
                return;
            }

            OnTeachFlagSp1Tp1OrTp2ParameterChanged();
            // Recorded after handling, so the handler still sees the previous value.
            _lastProcessedTeachFlagSp1Tp1State = TeachFlagSp1Tp1Parameter.Value;
        }

        protected override void OnTeachFlagSp1Tp2ParameterChanged()
        {
            if (_skipFirstTeachFlagTp2ParameterChanged)
            {
                _skipFirstTeachFlagTp2ParameterChanged = false;
                return;
            }

            OnTeachFlagSp1Tp1OrTp2ParameterChanged();
            _lastProcessedTeachFlagSp1Tp2State = TeachFlagSp1Tp2Parameter.Value;
        }

        protected override void OnTeachStateParameterChanged()
        {
            if (_resetActivated)
            {
                // The reset from a cancel or an activation wins over every other check, and
                // Applied is not fired for this change.
                StateMachine.FireAsync(TeachEvents.Canceled);

                _resetActivated = false;

                ResetStatesToDefault();
                return;
            }

            // Applied is fired only when both set points report success; the base handler still
            // runs afterwards.
            if (ActualTeachStateParameter.Sp1Sp2SucceededStateIsActive())
            {
                StateMachine.FireAsync(TeachEvents.Applied);
            }

            base.OnTeachStateParameterChanged();
        }

        protected override void UpdateOnActivation()
        {
            _resetActivated = true;

            // Skip flags are set before base activation, so notifications raised during activation
            // are already filtered.
            SetFlagForUiUpdates();

            base.UpdateOnActivation();
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Maps the flag pair to one event. Tp1 only gives Tp1Started, or NotTaughtTp1Tp2 if Tp2
        /// was last recorded as true. Both give TaughtTp2, and anything else gives NotTaughtTp1.
        /// Example: Tp1 true, Tp2 false, recorded Tp2 true gives NotTaughtTp1Tp2.
        /// </summary>
        private void OnTeachFlagSp1Tp1OrTp2ParameterChanged()
        {
            var isTaughtTp1 = TeachFlagSp1Tp1Parameter.Value;
            var isTaughtTp2 = TeachFlagSp1Tp2Parameter.Value;

            if (isTaughtTp1 && !isTaughtTp2)
            {
                StateMachine.Fire(_lastProcessedTeachFlagSp1Tp2State == true ? TeachEvents.NotTaughtTp1Tp2 : TeachEvents.Tp1Started);
            }
            else if (isTaughtTp1 && isTaughtTp2)
            {
                StateMachine.Fire(TeachEvents.TaughtTp2);
            }
            else
            {
                StateMachine.Fire(TeachEvents.NotTaughtTp1);
            }

            OnStateMachineChanged();

            // Both button handlers are refreshed after the event is fired and processed, whichever
            // flag changed.
            _teachStateHandlerTeachButtonTp1.UpdateStateFromTeachFlagAndStateParameters();
            _teachStateHandlerTeachButtonTp2.UpdateStateFromTeachFlagAndStateParameters();
        }

        private void SetFlagForUiUpdates()
        {
            var isTaughtTp1 = TeachFlagSp1Tp1Parameter.Value;
            var isTaughtTp2 = TeachFlagSp1Tp2Parameter.Value;

            // If either point is taught, the next notification of both flags is skipped; if
            // neither is, notifications are handled at once.
            _skipFirstTeachFlagTp1ParameterChanged = isTaughtTp1 || isTaughtTp2;
            _skipFirstTeachFlagTp2ParameterChanged = isTaughtTp1 || isTaughtTp2;
        }

        #endregion Private Methods
    }
}
