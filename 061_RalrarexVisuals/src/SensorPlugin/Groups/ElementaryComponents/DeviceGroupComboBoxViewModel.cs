using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Provides a combo box that represents all states of a given <see cref="IParameterWithDeviceStates" /> 
    /// that has the following gauges:
    /// 1. The selected state is the value of the combo box
    /// 2. All states are the items of the combo box
    /// </summary>
    public class DeviceGroupComboBoxViewModel : DeviceGroupComponentBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceGroupComboBoxViewModel"/> class.
        /// </summary>
        /// <param name="parameter">The <see cref="IParameterWithDeviceStates"/>.</param>
        public DeviceGroupComboBoxViewModel(IParameterWithDeviceStates parameter)
            : this(parameter, new ComboBoxParameterViewModel(parameter))
        {
        }

        /// <summary>
        /// A combo box of the parameter's states shown by the given combo box view model.
        /// </summary>
        protected DeviceGroupComboBoxViewModel(IParameterWithDeviceStates parameter, ComboBoxParameterViewModel comboBoxVm)
            : base(parameter)
        {
            // Kept in a local of the concrete type so the initial display update can be called
            // before the stored property is used.
            ComboBoxVm = comboBoxVm;
            // Subscribed before the first display update, so the selection change it may cause
            // already sets the short read-only period.
            ComboBoxVm.PropertyChanged += ComboBoxVm_OnPropertyChanged;
            ComboBoxVm.InputHandlingStarted += ComboBoxVm_InputHandlingStarted;
            ComboBoxVm.InputHandled += ComboBoxVm_InputHandled;
            comboBoxVm.UpdateDisplayedValue(true);
        }

        /// <summary>
        /// A combo box of the given states that stands for no parameter: a selection only raises
        /// <see cref="SelectedItemChanged"/>.
        /// </summary>
        public DeviceGroupComboBoxViewModel(IEnumerable<IStateItem> states, IStateItem selectedItem)
        {
            ComboBoxVm = new ComboBoxViewModel(states, selectedItem);
            ComboBoxVm.PropertyChanged += ComboBoxVm_OnPropertyChanged;
            ComboBoxVm.InputHandlingStarted += ComboBoxVm_InputHandlingStarted;
            ComboBoxVm.InputHandled += ComboBoxVm_InputHandled;
        }

        /// <summary>
        /// Raised when another item is selected.
        /// </summary>
        public event EventHandler<SelectedItemChangedEventArgs> SelectedItemChanged;

        /// <summary>
        /// Gets the <see cref="ComboBoxViewModel"/> that represents the selectable states.
        /// </summary>
        public ComboBoxViewModel ComboBoxVm { get; }

        /// <inheritdoc cref="DeviceGroupComponentBase.IsReadOnly" />
        public override bool IsReadOnly
        {
            get => base.IsReadOnly;
            set
            {
                // The base getter also folds in the access restriction, so the enabled state is
                // derived from IsReadOnly after setting it.
                base.IsReadOnly = value;

                // Guards the call from the base constructor chain, which runs before ComboBoxVm is
                // assigned.
                if (ComboBoxVm != null)
                    ComboBoxVm.IsEnabled = !IsReadOnly;
            }
        }
        #endregion

        #region IHaveDeviceAccessRestriction

        /// <inheritdoc cref="DeviceGroupComponentBase.RestrictDeviceAccess(bool)" />
        public override void RestrictDeviceAccess(bool isRestricted)
        {
            base.RestrictDeviceAccess(isRestricted);

            // Restriction changes the effective read-only state without going through the setter,
            // so the enabled state is updated here as well.
            if (ComboBoxVm != null)
                ComboBoxVm.IsEnabled = !IsReadOnly;
        }
        #endregion

        #region IDisposable

        /// <inheritdoc cref="DeviceGroupComponentBase.Dispose" />
        public override void Dispose()
        {
            // Removes the three handlers added in the constructor, so the combo box no longer
            // references this view model.
            ComboBoxVm.PropertyChanged -= ComboBoxVm_OnPropertyChanged;
            ComboBoxVm.InputHandlingStarted -= ComboBoxVm_InputHandlingStarted;
            ComboBoxVm.InputHandled -= ComboBoxVm_InputHandled;
            base.Dispose();
        }
        #endregion

        #region DeviceGroupBaseViewModel Overrides

        /// <summary>
        /// Forces the ComoboBox to display the parameters new (displayed) value. Should be called when the parameter
        /// value is changed by the internal logic of the device (or device communication) and not by the user.
        /// </summary>
        public override void UpdateDisplayedValues()
        {
            // Only the parameter-backed combo box can reload its value; other combo box view
            // models are left as they are.
            if (ComboBoxVm is ComboBoxParameterViewModel parameterComboBoxVm)
                parameterComboBoxVm.UpdateDisplayedValue();
        }
        #endregion

        #region DeviceGroupComponentBase

        /// <inheritdoc cref="DeviceGroupComponentBase.SetVisibilityRegardingVisibilityConditions" />
        protected override void SetVisibilityRegardingVisibilityConditions()
        {
            base.SetVisibilityRegardingVisibilityConditions();

            // Keeps the inner combo box visibility in step with this component, including the
            // state after all conditions are checked.
            if (ComboBoxVm != null)
                ComboBoxVm.IsVisible = IsVisible;
        }
        #endregion

        #region ComboBoxViewModel events

        /// <summary>
        /// While the user input is handled, parameter state events do not update VariableState, so
        /// intermediate states are not shown.
        /// </summary>
        private void ComboBoxVm_InputHandlingStarted(object? sender, EventArgs e) => _handlingInput = true;

        private void ComboBoxVm_InputHandled(object? sender, EventArgs e)
        {
            _handlingInput = false;
            // Catches up on state changes that were skipped while input was being handled.
            UpdateVariableState();
        }

        private void ComboBoxVm_OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The returned task is not awaited; the read-only period ends on its own after 500 ms.
            if (e.PropertyName == nameof(ComboBoxViewModel.SelectedItem))
            {
                SetReadOnlyFor500Ms();
                SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs(ComboBoxVm.SelectedItem));
            }
        }
        #endregion
    }
}
