/*
 * Wraps a RadioButtonsParameterViewModel built from a long parameter. It keeps that view model's
 * enabled and visible state in step with this component's read-only flag, access restriction and
 * visibility conditions. AddNumericParameter attaches further numeric parameters to states and
 * registers each one with the base class too. The inner view model's input events set
 * _handlingInput around each input and call UpdateVariableState when it ends. A change of its
 * SelectedItem calls SetReadOnlyFor500Ms.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Caliburn.Micro;
using ComponentModel = System.ComponentModel;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public class DeviceGroupRadioButtonsViewModel : DeviceGroupComponentBase
{
    public RadioButtonsParameterViewModel RadioButtonsVm { get; }

    public override bool IsReadOnly
    {
        get => base.IsReadOnly;
        set
        {
            base.IsReadOnly = value;
            // RadioButtonsVm is assigned only in the constructor body, so the null check covers
            // any call that arrives before that.
            if (RadioButtonsVm != null)
                RadioButtonsVm.IsEnabled = !IsReadOnly;
        }
    }

    public DeviceGroupRadioButtonsViewModel(ILongParameter parameter) : base(parameter)
    {
        RadioButtonsVm = new RadioButtonsParameterViewModel(parameter);
        RadioButtonsVm.PropertyChanged += RadioButtonsVm_OnPropertyChanged;
        RadioButtonsVm.InputHandlingStarted += RadioButtonsVm_InputHandlingStarted;
        RadioButtonsVm.InputHandled += RadioButtonsVm_InputHandled;
        UpdateDisplayedValues();
    }

    public override void RestrictDeviceAccess(bool isRestricted)
    {
        base.RestrictDeviceAccess(isRestricted);
        // IsReadOnly is read after the base restriction runs, so the buttons are enabled only if
        // the component ended up writable.
        if (RadioButtonsVm != null)
            RadioButtonsVm.IsEnabled = !IsReadOnly;
    }

    public override void Dispose()
    {
        RadioButtonsVm.PropertyChanged -= RadioButtonsVm_OnPropertyChanged;
        RadioButtonsVm.InputHandlingStarted -= RadioButtonsVm_InputHandlingStarted;
        RadioButtonsVm.InputHandled -= RadioButtonsVm_InputHandled;
        base.Dispose();
    }

    /// <inheritdoc />
    public override void UpdateDisplayedValues() => RadioButtonsVm?.UpdateDisplayedValue();

    public void AddNumericParameter(ILongParameter parameter, Enum assignedState)
    {
        AssignParameter(parameter);
        // The parameter is registered with the base class before the buttons view model links it
        // to its state.
        RadioButtonsVm.AddNumericParameter(parameter, assignedState);
    }

    protected override void SetVisibilityRegardingVisibilityConditions()
    {
        base.SetVisibilityRegardingVisibilityConditions();
        // Copies the result of the base visibility rules to the inner view model.
        if (RadioButtonsVm != null)
            RadioButtonsVm.IsVisible = IsVisible;
    }

    private void RadioButtonsVm_InputHandlingStarted(object sender, EventArgs e) => _handlingInput = true;

    private void RadioButtonsVm_InputHandled(object sender, EventArgs e)
    {
        _handlingInput = false;
        UpdateVariableState();
    }

    private void RadioButtonsVm_OnPropertyChanged(object sender, ComponentModel.PropertyChangedEventArgs e)
    {
        // Only selection changes lead to the read-only call; every other property change is
        // ignored.
        if (e.PropertyName != nameof(RadioButtonsVm.SelectedItem))
            return;

        SetReadOnlyFor500Ms();
    }
}
