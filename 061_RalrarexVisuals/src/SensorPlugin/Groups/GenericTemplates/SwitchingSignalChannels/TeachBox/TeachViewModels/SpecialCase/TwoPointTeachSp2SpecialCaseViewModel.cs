/*
 * Runs the two-point teach of switching point 2, with extra handling on top of its base view
 * model. Each teach button gets a SpecialTeachStateHandler fed by its teach-flag parameter and the
 * actual teach state parameter. Changes of the two teach flags are turned into state-machine
 * events, and skip flags can make the first change after activation or initialisation be ignored.
 * A pending reset flag, set by cancel and by activation, makes the next teach-state change fire
 * Canceled and reset the states instead of running the normal processing.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using System.Threading.Tasks;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint2;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels.SpecialCase
{
    public class TwoPointTeachSp2SpecialCaseViewModel : TwoPointTeachSp2ViewModel
    {
        /// <summary>
        /// Pending reset, consumed by the next OnTeachStateParameterChanged call.
        /// </summary>
        private bool _resetActivated;
        private SpecialTeachStateHandler _teachStateHandlerTeachButtonTp1;
        private SpecialTeachStateHandler _teachStateHandlerTeachButtonTp2;
        private bool _skipFirstTeachFlagTp1ParameterChanged = true;
        private bool _skipFirstTeachFlagTp2ParameterChanged = true;

        public TwoPointTeachSp2SpecialCaseViewModel(IDeviceModel deviceModel, SscType sscType, IHintTextCollection hintTextCollection, IHelpTipService helpTipService, INotificationService notificationService) : base(deviceModel, sscType, hintTextCollection, helpTipService, notificationService)
        {
        }

        /// <summary>
        /// Forgetting the last Tp2 flag means a later Tp1-only flag state fires TaughtTp1 rather
        /// than ErrorTp2.
        /// </summary>
        public override void RestartButtonPressed()
        {
            _lastProcessedTeachFlagSp2Tp2State = false;
            base.RestartButtonPressed();
        }

        /// <summary>
        /// The reset flag and the cleared flag memory are set before the base cancel, so the
        /// teach-state change it causes is handled as a cancellation.
        /// </summary>
        public override async Task CancelTeachAsync()
        {
            _resetActivated = true;
            _lastProcessedTeachFlagSp2Tp1State = false;
            _lastProcessedTeachFlagSp2Tp2State = false;

            await base.CancelTeachAsync();
        }

        /// <summary>
        /// The handlers are kept in fields because every teach-flag change refreshes them. When SP1
        /// has succeeded and both SP2 flags are already set, both buttons start unlit and the next
        /// flag change of each point is ignored.
        /// </summary>
        protected override void InitTeachButtons()
        {
            _teachStateHandlerTeachButtonTp1 = new SpecialTeachStateHandler(DeviceModel.GetParameter<ITeachFlagSp2Tp1Parameter>(), ActualTeachStateParameter);
            TeachButton1Vm = new TeachButtonWithStateHandlerViewModel
                (DeviceModel.GetCommand<ITeachSp2Tp1Command>(), _teachStateHandlerTeachButtonTp1);

            _teachStateHandlerTeachButtonTp2 = new SpecialTeachStateHandler(DeviceModel.GetParameter<ITeachFlagSp2Tp2Parameter>(), ActualTeachStateParameter);
            TeachButton2Vm = new TeachButtonWithStateHandlerViewModel
                (DeviceModel.GetCommand<ITeachSp2Tp2Command>(), _teachStateHandlerTeachButtonTp2);

            if (ActualTeachStateParameter.Sp1SucceededStateIsActive() && TeachFlagSp2Tp1Parameter.Value && TeachFlagSp2Tp2Parameter.Value)
            {
                TeachButton1Vm.SetStateToFalse();
                TeachButton2Vm.SetStateToFalse();
                _skipFirstTeachFlagTp1ParameterChanged = true;
                _skipFirstTeachFlagTp2ParameterChanged = true;
            }
        }

        protected override void OnTeachFlagSp2Tp1ParameterChanged()
        {
            if (_skipFirstTeachFlagTp1ParameterChanged)
            {
                _skipFirstTeachFlagTp1ParameterChanged = false;
                return;
            }
            OnTeachFlagSp2Tp1OrTp2ParameterChanged();
            // Recorded after the evaluation, so the next evaluation compares against this value.
            _lastProcessedTeachFlagSp2Tp1State = TeachFlagSp2Tp1Parameter.Value;
        }

        protected override void OnTeachFlagSp2Tp2ParameterChanged()
        {
            if (_skipFirstTeachFlagTp2ParameterChanged)
            {
                _skipFirstTeachFlagTp2ParameterChanged = false;
                return;
            }
            OnTeachFlagSp2Tp1OrTp2ParameterChanged();
            _lastProcessedTeachFlagSp2Tp2State = TeachFlagSp2Tp2Parameter.Value;
        }

        /// <summary>
        /// With a reset pending, Canceled is fired without awaiting, the flag is cleared, the
        /// states are reset and the base handling is skipped. Otherwise Applied is fired when both
        /// switching points have succeeded, and then the base handling runs.
        /// </summary>
        protected override void OnTeachStateParameterChanged()
        {
            if (_resetActivated)
            {
                StateMachine.FireAsync(TeachEvents.Canceled);
                _resetActivated = false;
                ResetStatesToDefault();
                return;
            }

            if (ActualTeachStateParameter.Sp1Sp2SucceededStateIsActive())
            {
                StateMachine.FireAsync(TeachEvents.Applied);
            }
            base.OnTeachStateParameterChanged();
        }

        /// <summary>
        /// Arms the reset and sets the skip flags from the current teach flags before the base
        /// update runs.
        /// </summary>
        protected override void UpdateOnActivation()
        {
            _resetActivated = true;
            SetFlagForUiUpdates();
            base.UpdateOnActivation();
        }

        private void OnTeachFlagSp2Tp1OrTp2ParameterChanged()
        {
            //Special case sp2 tp1,tp2
            if (TeachFlagSp2Tp1Parameter.Value && !TeachFlagSp2Tp2Parameter.Value)
            {
                // Tp1 set and Tp2 clear gives ErrorTp2 if the last processed Tp2 flag was true
                // (null counts as false), and TaughtTp1 otherwise. Example: if Tp2 drops from true
                // to false while Tp1 stays true, the result is ErrorTp2.
                StateMachine.Fire(_lastProcessedTeachFlagSp2Tp2State ?? false ? TeachEvents.ErrorTp2 : TeachEvents.TaughtTp1);
            }
            else if (TeachFlagSp2Tp1Parameter.Value && TeachFlagSp2Tp2Parameter.Value)
            {
                StateMachine.Fire(TeachEvents.TaughtTp2);
            }
            else
            {
                // Reached whenever the Tp1 flag is clear, whatever the Tp2 flag is.
                StateMachine.Fire(TeachEvents.NotTaughtTp1);
            }
            OnStateMachineChanged();
            _teachStateHandlerTeachButtonTp1.UpdateStateFromTeachFlagAndStateParameters();
            _teachStateHandlerTeachButtonTp2.UpdateStateFromTeachFlagAndStateParameters();
        }

        /// <summary>
        /// Both skip flags get the same value. If neither flag is set, both are cleared, so the
        /// first change is processed.
        /// </summary>
        private void SetFlagForUiUpdates()
        {
            var teachFlagSp2Tp1 = TeachFlagSp2Tp1Parameter.Value;
            var teachFlagSp2Tp2 = TeachFlagSp2Tp2Parameter.Value;

            // If either point of switching point 2 is flagged, the first flag change of each point
            // of switching point 2 after activation is ignored.
            _skipFirstTeachFlagTp1ParameterChanged = teachFlagSp2Tp1 || teachFlagSp2Tp2;
            _skipFirstTeachFlagTp2ParameterChanged = teachFlagSp2Tp1 || teachFlagSp2Tp2;
        }
    }
}
