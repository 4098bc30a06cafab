/*
 * Drives a two-step teach-in dialog for one switch channel: the user teaches air first, then the
 * medium, while a Stateless state machine tracks TeachAir, TeachMedium, Succeeded and Failed to
 * choose the hint text. Each button's CommandSent handler fires an event, then enables or disables
 * the buttons so only the next step can be pressed. On devices offering a teach-prepare command,
 * the air step stops cyclic device updates and a successful medium step restarts them, and
 * OnDeactivate restarts them if the dialog closes in between. Window and hysteresis parameters are
 * chosen per switch and announce changes to their displayed values.
 */
using System;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Commands;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;
using Caliburn.Micro;
using Stateless;

namespace Ralrarex.Plugins.Sensors.CleverLevel.TeachBox {
    public class CleverLevelTeachBoxViewModel : Screen, IDialogContent, IDisposable {
        /// <summary>
        /// Passed to the medium button together with a callback that sets the air button's state to
        /// false.
        /// </summary>
        private const int TeachButtonStateDelayTimeMs = 1000;
        private readonly IDeviceModel _deviceModel;
        private readonly IHintTextCollection _hintTextCollection;
        private readonly Switches _switchType;
        private bool _cyclicTaskSuspended;
        private string _hintText;
        private INumericParameter _hysteresisParameter;
        private StateMachine<TeachStates, TeachEvents> _stateMachine;
        private bool _teachSucceeded;
        private INumericParameter _windowMaxParameter;
        private INumericParameter _windowMinParameter;

        /// <summary>
        /// Order matters: the state machine must exist before the final OnStateMachineChanged shows
        /// the TeachAir hint, and the handlers subscribed here are removed only in Dispose.
        /// </summary>
        public CleverLevelTeachBoxViewModel(IDeviceModel deviceModel, Switches switchType) {
            _deviceModel = deviceModel;
            _switchType = switchType;
            _hintTextCollection = new CleverLevelHintTextCollection();
            InitStateMachine();
            InitWindowParameters();
            InitHysteresisParameter();
            InitTeachButtons();
            OnStateMachineChanged();
        }

        public override string DisplayName => string.Concat("Advanced teach-in - ", _switchType.GetDescription());

        public TeachButtonWithCustomStateViewModel TeachAirButtonVm { get; protected set; }

        public TeachButtonWithCustomStateViewModel TeachMediumButtonVm { get; protected set; }

        public string WindowMinTitle => _windowMinParameter.Title + ":";

        public string WindowMaxTitle => _windowMaxParameter.Title + ":";

        public string HysteresisTitle => _hysteresisParameter.Title + ":";

        /// <summary>
        /// These texts are recomputed on each read; the ValueChanged handlers below only announce
        /// that they changed.
        /// </summary>
        public string WindowMinValueText => CreateValueTextFor(_windowMinParameter);

        public string WindowMaxValueText => CreateValueTextFor(_windowMaxParameter);

        public string HysteresisValueText => CreateValueTextFor(_hysteresisParameter);

        public string TeachSucceededMessage => TeachBoxTexts.TeachSucceededMessage;

        public string HintText {
            get => _hintText;
            set => Set(ref _hintText, value);
        }

        public bool TeachSucceeded {
            get => _teachSucceeded;
            set => Set(ref _teachSucceeded, value);
        }

        /// <summary>
        /// The flag is still set only when the air step suspended cyclic updates and no successful
        /// medium step restarted them, so closing mid-teach resumes them before unsubscribing.
        /// </summary>
        public void OnDeactivate() {
            if (_cyclicTaskSuspended) {
                StartCyclicTask();
            }
            Dispose();
        }

        /// <summary>
        /// Removes every handler added in the constructor; removing a handler that is already gone
        /// does nothing, so a second call is harmless. It does not restart cyclic updates, which
        /// OnDeactivate handles.
        /// </summary>
        public void Dispose() {
            _hysteresisParameter.ValueChanged -= HysteresisParameter_ValueChanged;
            _windowMinParameter.ValueChanged -= WindowMinParameter_ValueChanged;
            _windowMaxParameter.ValueChanged -= WindowMaxParameter_ValueChanged;
            TeachAirButtonVm.CommandSent -= TeachAirButtonVm_CommandSent;
            TeachMediumButtonVm.CommandSent -= TeachMediumButtonVm_CommandSent;
        }

        /// <summary>
        /// Restarted is configured only in Succeeded and Failed, so this is valid only from those
        /// states; Stateless throws for a trigger that a state neither permits nor ignores. The
        /// buttons return to the initial layout: air enabled, medium disabled.
        /// </summary>
        public void RestartButtonPressed() {
            TeachSucceeded = false;
            TeachAirButtonVm.IsEnabled = true;
            TeachMediumButtonVm.IsEnabled = false;
            _stateMachine.Fire(TeachEvents.Restarted);
            OnStateMachineChanged();
        }

        private void InitTeachButtons() {
            // Switch1 uses the first teach-switch command and every other value the second; the
            // cast gives both branches of the conditional a common type.
            var teachSwitchCommand = _switchType != Switches.Switch1
                                         ? (IDeviceCommand)_deviceModel.GetCommand<ITeachSwitch2Command>()
                                         : _deviceModel.GetCommand<ITeachSwitch1Command>();
            TeachAirButtonVm = new TeachButtonWithCustomStateViewModel(_deviceModel.GetCommand<ITeachAirCommand>());
            TeachMediumButtonVm = new TeachButtonWithCustomStateViewModel(teachSwitchCommand, TeachButtonStateDelayTimeMs, () => TeachAirButtonVm.SetState(false));
            TeachAirButtonVm.CommandSent += TeachAirButtonVm_CommandSent;
            TeachMediumButtonVm.CommandSent += TeachMediumButtonVm_CommandSent;
            // The medium step stays locked until the air step succeeds.
            TeachMediumButtonVm.IsEnabled = false;
        }

        private void OnStateMachineChanged() {
            // On success the previous hint stays; the result is shown through TeachSucceeded
            // instead.
            if (_stateMachine.State == TeachStates.Succeeded) {
                return;
            }
            HintText = _hintTextCollection.GetHintFor(_stateMachine.State, SscType.Irrelevant);
        }

        private void InitStateMachine() {
            _stateMachine = new StateMachine<TeachStates, TeachEvents>(TeachStates.TeachAir);
            _stateMachine.Configure(TeachStates.TeachAir)
                         .Permit(TeachEvents.TaughtAir, TeachStates.TeachMedium)
                         .Permit(TeachEvents.Failed, TeachStates.Failed);
            _stateMachine.Configure(TeachStates.TeachMedium)
                         .Permit(TeachEvents.Succeeded, TeachStates.Succeeded)
                         .Permit(TeachEvents.Failed, TeachStates.Failed)
                         .Ignore(TeachEvents.TaughtAir);
            // Repeated Succeeded or Failed events after success are ignored rather than throwing.
            _stateMachine.Configure(TeachStates.Succeeded)
                         .Permit(TeachEvents.Restarted, TeachStates.TeachAir)
                         .Ignore(TeachEvents.Succeeded)
                         .Ignore(TeachEvents.Failed);
            // From Failed the user can retry the step that failed: an air retry fires TaughtAir
            // and a medium retry fires Succeeded, because the failed step's button keeps its
            // enabled state.
            _stateMachine.Configure(TeachStates.Failed)
                         .Permit(TeachEvents.Restarted, TeachStates.TeachAir)
                         .Permit(TeachEvents.TaughtAir, TeachStates.TeachMedium)
                         .Permit(TeachEvents.Succeeded, TeachStates.Succeeded)
                         .Ignore(TeachEvents.Failed);
        }

        private void InitWindowParameters() {
            switch (_switchType) {
                case Switches.Switch1:
                    // Scaled range parameters are preferred when present; only the min is checked,
                    // so a device having it is taken to also have the scaled max.
                    if (_deviceModel.HasParameter<IRangeMinScaledParameter>()) {
                        _windowMinParameter = _deviceModel.GetParameter<IRangeMinScaledParameter>();
                        _windowMaxParameter = _deviceModel.GetParameter<IRangeMaxScaledParameter>();
                    }
                    else {
                        _windowMinParameter = _deviceModel.GetParameter<ISwitch1WindowMinParameter>();
                        _windowMaxParameter = _deviceModel.GetParameter<ISwitch1WindowMaxParameter>();
                    }
                    break;
                case Switches.Switch2:
                    _windowMinParameter = _deviceModel.GetParameter<ISwitch2WindowMinParameter>();
                    _windowMaxParameter = _deviceModel.GetParameter<ISwitch2WindowMaxParameter>();
                    break;
                default:
                    // Only Switch1 and Switch2 are handled; any other value throws before any
                    // handler is attached.
                    throw new ArgumentOutOfRangeException(nameof(_switchType));
            }
            _windowMinParameter.ValueChanged += WindowMinParameter_ValueChanged;
            _windowMaxParameter.ValueChanged += WindowMaxParameter_ValueChanged;
        }

        private void InitHysteresisParameter() {
            switch (_switchType) {
                case Switches.Switch1:
                    // Same preference as for the window: the scaled range hysteresis if the device
                    // has it, otherwise the Switch1 one.
                    if (_deviceModel.HasParameter<IRangeHysteresisScaledParameter>()) {
                        _hysteresisParameter = _deviceModel.GetParameter<IRangeHysteresisScaledParameter>();
                    }
                    else {
                        _hysteresisParameter = _deviceModel.GetParameter<ISwitch1HysteresisParameter>();
                    }
                    break;
                case Switches.Switch2:
                    _hysteresisParameter = _deviceModel.GetParameter<ISwitch2HysteresisParameter>();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(_switchType));
            }
            _hysteresisParameter.ValueChanged += HysteresisParameter_ValueChanged;
        }

        private void TeachMediumButtonVm_CommandSent(object sender, EventArgs e) {
            // On devices with a prepare command the medium step sends it again; if that returns
            // false the state becomes Failed and the buttons keep their layout, so the medium step
            // can be retried.
            if (IsTeachPrepareRequired() && !SendTeachPrepareCommand()) {
                _stateMachine.Fire(TeachEvents.Failed);
                OnStateMachineChanged();
                return;
            }
            _stateMachine.Fire(TeachEvents.Succeeded);
            OnStateMachineChanged();
            TeachMediumButtonVm.IsEnabled = false;
            TeachAirButtonVm.IsEnabled = false;
            TeachSucceeded = true;
            // The air step stopped cyclic updates only on these devices, so only they restart them
            // here and force the unscaled range min and max to update after the teach.
            if (IsTeachPrepareRequired()) {
                StartCyclicTask();
                UpdateRangeParameters();
            }
        }

        private void UpdateRangeParameters() {
            if (_deviceModel.HasParameter<IRangeMinParameter>()) {
                _deviceModel.GetParameter<IRangeMinParameter>().ForceUpdate();
            }
            if (_deviceModel.HasParameter<IRangeMaxParameter>()) {
                _deviceModel.GetParameter<IRangeMaxParameter>().ForceUpdate();
            }
        }

        private void StartCyclicTask() {
            // Clearing the flag keeps OnDeactivate from starting updates a second time.
            _cyclicTaskSuspended = false;
            _deviceModel.StartCyclicUpdate();
        }

        private bool IsTeachPrepareRequired() => _deviceModel.HasCommand<ITeachPrepareCommand>();

        private bool SendTeachPrepareCommand() => _deviceModel.GetCommand<ITeachPrepareCommand>().SendCommand();

        private void TeachAirButtonVm_CommandSent(object sender, EventArgs e) {
            // Cyclic updates are stopped before the prepare command is sent and stay stopped if it
            // fails; the flag makes OnDeactivate start them again.
            if (IsTeachPrepareRequired()) {
                SuspendCyclicTask();
                if (!SendTeachPrepareCommand()) {
                    _stateMachine.Fire(TeachEvents.Failed);
                    OnStateMachineChanged();
                    return;
                }
            }
            // From Failed this moves straight to TeachMedium, so an air retry after a failure
            // needs no restart.
            _stateMachine.Fire(TeachEvents.TaughtAir);
            OnStateMachineChanged();
            TeachMediumButtonVm.IsEnabled = true;
            TeachAirButtonVm.IsEnabled = false;
        }

        private void SuspendCyclicTask() {
            _cyclicTaskSuspended = true;
            _deviceModel.StopCyclicUpdate();
        }

        private void HysteresisParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) {
            NotifyOfPropertyChange(nameof(HysteresisValueText));
        }

        private void WindowMinParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) {
            NotifyOfPropertyChange(nameof(WindowMinValueText));
        }

        private void WindowMaxParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) {
            NotifyOfPropertyChange(nameof(WindowMaxValueText));
        }

        /// <summary>
        /// Null yields an empty string; otherwise the scaled value is formatted with the
        /// description of the parameter's number format and the constant 15, followed by a space
        /// and the unit's description.
        /// </summary>
        private static string CreateValueTextFor(INumericParameter parameter) {
            if (parameter != null) {
                return $"{parameter.ScaledValue.ToNumberString(parameter.NumberFormat.GetDescription(), 15)} {parameter.Unit.GetDescription()}";
            }
            return string.Empty;
        }
    }
}
