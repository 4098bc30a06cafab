/*
 * Presents the trigger settings of one switch and decides whether the window-trigger or the
 * adaptive-trigger section is shown. The constructor builds child view models from the two
 * parameter groups, where a missing adaptive group leaves its children null. It then computes the
 * visibilities and subscribes to trigger-type changes so they are recomputed when the device value
 * changes. Dispose releases every child it created and removes that subscription, so the parameter
 * stops holding a reference to this view model.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Controls
{
    public class TriggerTypeViewModel : Screen, IDeviceDocComponent, IDisposable
    {
        /// <summary>
        /// Null when no adaptive parameters are supplied. In that case the trigger-type combo box
        /// and both trigger sections stay hidden for the life of the view model.
        /// </summary>
        private readonly ILongParameter _triggerTypeParameter;
        private Visibility _adaptiveTriggerActive;
        /// <summary>
        /// Starts collapsed, and nothing in this class changes it; only an outside caller of the
        /// setter can show the label.
        /// </summary>
        private Visibility _analogLabelVisibility = Visibility.Collapsed;
        private Visibility _switchVisibility;
        private Visibility _triggerTypeVisibility;
        private DeviceGroupTextAndTextBoxViewModel _windowMinVm;
        private Visibility _windowTriggerActive;

        public TriggerTypeViewModel(WindowTriggerParameters windowTriggerParams,
                                    AdaptiveTriggerParameters adaptiveTriggerParams)
        {
            // The window parameters must not be null, because SwitchName is read here without a
            // null check. The calls below guard with ?. anyway.
            SwitchName = windowTriggerParams.SwitchName;

            _triggerTypeParameter = adaptiveTriggerParams?.TriggerType;

            WindowMinVm = windowTriggerParams?.CreateMinTriggerVm();
            WindowMaxVm = windowTriggerParams?.CreateMaxTriggerVm();
            HysteresisVm = windowTriggerParams?.CreateHysteresisVm();
            DampingVm = windowTriggerParams?.CreateDampingVm();
            TriggerModeVm = adaptiveTriggerParams?.CreateTriggerModeVm();
            SetPointLowVm = adaptiveTriggerParams?.CreateLowPointVm();
            SetPointHighVm = adaptiveTriggerParams?.CreateHighPointVm();
            DampingAdaptiveVm = adaptiveTriggerParams?.CreateDampingVm();
            AdvancedAdaptiveVm = adaptiveTriggerParams?.CreateAdvancedVm();

            // Visibility is computed once before subscribing, so the initial state is correct
            // without waiting for a value change.
            SetTriggerModeVisibility();

            // This subscription is paired with the unsubscribe in Dispose.
            if (_triggerTypeParameter != null)
                _triggerTypeParameter.ValueChanged += TriggerTypeParameterValueChanged;
        }

        public string SwitchName { get; }

        public DeviceGroupComboBoxViewModel TriggerModeVm { get; }

        /// <summary>
        /// Unlike the other children, this one has a notifying setter, so replacing it refreshes
        /// bindings. The others are fixed after construction.
        /// </summary>
        public DeviceGroupTextAndTextBoxViewModel WindowMinVm
        {
            get => _windowMinVm;
            set => Set(ref _windowMinVm, value);
        }

        public DeviceGroupTextAndTextBoxViewModel WindowMaxVm { get; }

        public DeviceGroupTextAndTextBoxViewModel HysteresisVm { get; }

        public DeviceGroupTextAndTextBoxViewModel DampingVm { get; }

        public DeviceGroupTextAndTextBoxViewModel SetPointLowVm { get; }

        public DeviceGroupTextAndTextBoxViewModel SetPointHighVm { get; }

        public DeviceGroupTextAndTextBoxViewModel DampingAdaptiveVm { get; }

        public DeviceGroupComboBoxViewModel AdvancedAdaptiveVm { get; }

        public Visibility AnalogLabelVisibility
        {
            get => _analogLabelVisibility;
            set => Set(ref _analogLabelVisibility, value);
        }
        
        public Visibility SwitchVisibility
        {
            get => _switchVisibility;
            set => Set(ref _switchVisibility, value);
        }

        public Visibility AdaptiveTriggerActive
        {
            get => _adaptiveTriggerActive;
            set => Set(ref _adaptiveTriggerActive, value);
        }

        public Visibility WindowTriggerActive
        {
            get => _windowTriggerActive;
            set => Set(ref _windowTriggerActive, value);
        }

        public Visibility TriggerModeVisibility
        {
            get => _triggerTypeVisibility;
            set => Set(ref _triggerTypeVisibility, value);
        }

        /// <summary>
        /// Each child was created by this view model and is disposed here. The ?. guards cover
        /// groups that were never created.
        /// </summary>
        public void Dispose()
        {
            TriggerModeVm?.Dispose();
            SetPointLowVm?.Dispose();
            SetPointHighVm?.Dispose();
            DampingAdaptiveVm?.Dispose();
            AdvancedAdaptiveVm?.Dispose();

            WindowMinVm?.Dispose();
            WindowMaxVm?.Dispose();
            HysteresisVm?.Dispose();
            DampingVm?.Dispose();

            if (_triggerTypeParameter != null)
                _triggerTypeParameter.ValueChanged -= TriggerTypeParameterValueChanged;
        }

        private void TriggerTypeParameterValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            SetTriggerModeVisibility();
        }

        /// <summary>
        /// Example: if the trigger type is present but the device has not reported a state yet, the
        /// window section is shown by default and the adaptive section is hidden. Once the device
        /// reports a state, each section is visible only if its own state is active. A state that
        /// is neither Window nor Adaptive hides both.
        /// </summary>
        private void SetTriggerModeVisibility()
        {
            TriggerModeVisibility = _triggerTypeParameter == null ? Visibility.Collapsed : Visibility.Visible;

            if (_triggerTypeParameter == null)
            {
                WindowTriggerActive = Visibility.Collapsed;
                AdaptiveTriggerActive = Visibility.Collapsed;
            }
            else if (_triggerTypeParameter.ActualDeviceState == null)
            {
                WindowTriggerActive = Visibility.Visible;
                AdaptiveTriggerActive = Visibility.Collapsed;
            }
            else
            {
                WindowTriggerActive = _triggerTypeParameter.IsStateActive(SwitchTriggerTypeParameterBase.States.Window)
                    ? Visibility.Visible
                    : Visibility.Collapsed;
                AdaptiveTriggerActive = _triggerTypeParameter.IsStateActive(SwitchTriggerTypeParameterBase.States.Adaptive)
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }
    }
}
