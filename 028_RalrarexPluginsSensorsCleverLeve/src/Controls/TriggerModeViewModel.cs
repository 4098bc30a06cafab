#region

using System;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

#endregion

namespace Ralrarex.Plugins.Sensors.CleverLevel.Controls
{
    /// <summary>
    /// Holds the window and adaptive trigger editors for one switch and exposes visibilities so
    /// only the controls for the active trigger mode are shown.
    /// </summary>
    public class TriggerModeViewModel : Screen, IDeviceDocComponent, IDisposable
    {
        /// <summary>
        /// Null when no adaptive trigger parameters were given; every use checks for this.
        /// </summary>
        private readonly ILongParameter _triggerModeParameter;

        private Visibility _adaptiveTriggerActive;
        /// <summary>
        /// Starts collapsed and is never changed inside this class.
        /// </summary>
        private Visibility _analogLabelVisibility = Visibility.Collapsed;
        private Visibility _switchVisibility;
        private Visibility _triggerModeVisibility;
        private DeviceGroupTextAndTextBoxViewModel _windowMinVm;
        private Visibility _windowTriggerActive;

        public TriggerModeViewModel(WindowTriggerParameters windowTriggerParams,
            AdaptiveTriggerParameters adaptiveTriggerParams)
        {
            // Either parameter set may be null; every editor built from a missing set stays null
            // and its controls are not created.
            SwitchName = windowTriggerParams?.SwitchName;

            // The trigger mode comes from the adaptive set, so without adaptive parameters both
            // window and adaptive controls stay collapsed.
            _triggerModeParameter = adaptiveTriggerParams?.TriggerType;

            WindowMinVm = windowTriggerParams?.CreateMinTriggerVm();
            WindowMaxVm = windowTriggerParams?.CreateMaxTriggerVm();
            HysteresisVm = windowTriggerParams?.CreateHysteresisVm();
            DampingVm = windowTriggerParams?.CreateDampingVm();

            TriggerModeVm = adaptiveTriggerParams?.CreateTriggerModeVm();
            SetPointLowVm = adaptiveTriggerParams?.CreateLowPointVm();
            SetPointHighVm = adaptiveTriggerParams?.CreateHighPointVm();
            DampingAdaptiveVm = adaptiveTriggerParams?.CreateDampingVm();
            AdvancedAdaptiveVm = adaptiveTriggerParams?.CreateAdvancedVm();

            // Visibilities are set before the subscription so the initial state does not depend on
            // a value change.
            SetTriggerModeVisibility();

            if (_triggerModeParameter != null)
            {
                // Subscribed here and removed in Dispose; without Dispose the parameter keeps this
                // view model alive.
                _triggerModeParameter.ValueChanged += TriggerModeParameter_ValueChanged;
            }
        }

        /// <summary>
        /// Gets the switch name.
        /// </summary>
        /// <value>
        /// The name of the switch.
        /// </value>
        public string SwitchName { get; }

        /// <summary>
        /// Gets the Trigger mode VM.
        /// </summary>
        /// <value>
        /// The Trigger mode VM.
        /// </value>
        public DeviceGroupComboBoxViewModel TriggerModeVm { get; }

        /// <summary>
        /// Gets or sets the window minimum VM.
        /// </summary>
        /// <value>
        /// The window minimum VM.
        /// </value>
        public DeviceGroupTextAndTextBoxViewModel WindowMinVm
        {
            get => _windowMinVm;
            set => Set(ref _windowMinVm, value);
        }

        /// <summary>
        /// Gets the window maximum VM.
        /// </summary>
        /// <value>
        /// The window maximum VM.
        /// </value>
        public DeviceGroupTextAndTextBoxViewModel WindowMaxVm { get; }

        /// <summary>
        /// Gets the hysteresis VM.
        /// </summary>
        /// <value>
        /// The hysteresis VM.
        /// </value>
        public DeviceGroupTextAndTextBoxViewModel HysteresisVm { get; }

        /// <summary>
        /// Gets the damping VM.
        /// </summary>
        /// <value>
        /// The damping VM.
        /// </value>
        public DeviceGroupTextAndTextBoxViewModel DampingVm { get; }

        /// <summary>
        /// Gets the adaptive minimum VM.
        /// </summary>
        /// <value>
        /// The adaptive minimum VM.
        /// </value>
        public DeviceGroupTextAndTextBoxViewModel SetPointLowVm { get; }

        /// <summary>
        /// Gets the adaptive maximum VM.
        /// </summary>
        /// <value>
        /// The adaptive maximum VM.
        /// </value>
        public DeviceGroupTextAndTextBoxViewModel SetPointHighVm { get; }

        /// <summary>
        /// Gets the adaptive damping adaptive VM.
        /// </summary>
        /// <value>
        /// The adaptive damping adaptive VM.
        /// </value>
        public DeviceGroupTextAndTextBoxViewModel DampingAdaptiveVm { get; }

        /// <summary>
        /// Gets the adaptive advanced adaptive VM.
        /// </summary>
        /// <value>
        /// The adaptive advanced adaptive VM.
        /// </value>
        public DeviceGroupComboBoxViewModel AdvancedAdaptiveVm { get; }

        /// <summary>
        /// Gets the analog label visibility.
        /// </summary>
        /// <value>
        /// The analog label visibility.
        /// </value>
        public Visibility AnalogLabelVisibility
        {
            get => _analogLabelVisibility;
            set => Set(ref _analogLabelVisibility, value);
        }

        /// <summary>
        /// Gets the <see cref="Visibility"/> of Switch Name in Diagram
        /// </summary>
        /// <value>
        /// The switch visibility.
        /// </value>
        public Visibility SwitchVisibility
        {
            get => _switchVisibility;
            set => Set(ref _switchVisibility, value);
        }

        /// <summary>
        /// Gets the <see cref="Visibility"/> of AdaptiveTrigger Components in Diagram
        /// </summary>
        /// <value>
        /// The adaptive trigger active.
        /// </value>
        public Visibility AdaptiveTriggerActive
        {
            get => _adaptiveTriggerActive;
            set => Set(ref _adaptiveTriggerActive, value);
        }

        /// <summary>
        /// Gets the <see cref="Visibility"/> of WindowTrigger Components in Diagram
        /// </summary>
        /// <value>
        /// The window trigger active.
        /// </value>
        public Visibility WindowTriggerActive
        {
            get => _windowTriggerActive;
            set => Set(ref _windowTriggerActive, value);
        }

        /// <summary>
        /// Gets the <see cref="Visibility"/> of TriggerMode Components in Diagram
        /// </summary>
        /// <value>
        /// The trigger mode visibility.
        /// </value>
        public Visibility TriggerModeVisibility
        {
            get => _triggerModeVisibility;
            set => Set(ref _triggerModeVisibility, value);
        }

        public void Dispose()
        {
            // Each editor may be null when its parameter set was not supplied.
            TriggerModeVm?.Dispose();
            SetPointLowVm?.Dispose();
            SetPointHighVm?.Dispose();
            DampingAdaptiveVm?.Dispose();
            AdvancedAdaptiveVm?.Dispose();
            WindowMinVm?.Dispose();
            WindowMaxVm?.Dispose();
            HysteresisVm?.Dispose();
            DampingVm?.Dispose();

            if (_triggerModeParameter != null)
            {
                // Detaching stops the parameter from keeping this instance alive and calling into
                // a disposed view model.
                _triggerModeParameter.ValueChanged -= TriggerModeParameter_ValueChanged;
            }
        }

        /// <summary>
        /// Any change of trigger mode recomputes all visibilities; the new value in the arguments
        /// is not used.
        /// </summary>
        private void TriggerModeParameter_ValueChanged(object sender,
                                                       ValueChangedEventArgs<object> e)
        {
            SetTriggerModeVisibility();
        }

        /// <summary>
        /// Rules: without a trigger mode parameter nothing is shown; with no known device state the
        /// window controls are shown as the default; otherwise each group is shown only when its
        /// state is active.
        /// </summary>
        private void SetTriggerModeVisibility()
        {
            TriggerModeVisibility =
                _triggerModeParameter == null ? Visibility.Collapsed : Visibility.Visible;

            if (_triggerModeParameter == null)
            {
                WindowTriggerActive = Visibility.Collapsed;
                AdaptiveTriggerActive = Visibility.Collapsed;
            }
            else if (((IHaveDeviceStates) _triggerModeParameter).ActualDeviceState == null)
            {
                WindowTriggerActive = Visibility.Visible;
                AdaptiveTriggerActive = Visibility.Collapsed;
            }
            else
            {
                // Window and adaptive are checked on their own, so if neither state is active both
                // groups are collapsed.
                WindowTriggerActive = ((IHaveDeviceStates) _triggerModeParameter).IsStateActive(
                    SwitchTriggerModeParameterBase.States.Window)
                    ? Visibility.Visible
                    : Visibility.Collapsed;

                AdaptiveTriggerActive = ((IHaveDeviceStates) _triggerModeParameter).IsStateActive(
                    SwitchTriggerModeParameterBase.States.Adaptive)
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }
    }
}
