/*
 * Shows a device parameter as a radio box and writes the user's choice back to the device. One
 * constructor takes a parameter with named device states and lists each state's title and flag;
 * the other takes a boolean parameter and lists OFF and ON. Only the matching field is set, and
 * later methods branch on which one is non-null. Any radio box property change that does not come
 * from UpdateDisplayedValues starts a background write, a read-back that selects the value the
 * device reports, and then UpdateVariableState.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public class DeviceGroupRadioBoxViewModel : DeviceGroupComponentBase
{
    private readonly BooleanParameter _booleanParameter;
    private readonly IParameterWithDeviceStates _parameterWithStates;
    /// <summary>
    /// True only while UpdateDisplayedValues runs, so selections made to show the parameter's value
    /// are not treated as user input.
    /// </summary>
    private bool _updateFromParameter;
    public RadioBoxViewModel RadioBoxVm { get; } = new RadioBoxViewModel();

    public DeviceGroupRadioBoxViewModel(IParameterWithDeviceStates parameter) : base(parameter)
    {
        _parameterWithStates = parameter ?? throw new ArgumentNullException(nameof(parameter));
        foreach (var deviceState in _parameterWithStates.EnumDeviceStates())
            RadioBoxVm.Items.Add(new RadioBoxItem(deviceState.Title, deviceState.Flag));
        UpdateDisplayedValues();
        RadioBoxVm.PropertyChanged += RadioBoxVm_PropertyChanged;
    }

    public DeviceGroupRadioBoxViewModel(BooleanParameter parameter) : base(parameter)
    {
        // A null boolean parameter raises InvalidDeviceException here, unlike the
        // ArgumentNullException of the state constructor.
        _booleanParameter = parameter ?? throw new InvalidDeviceException(nameof(DeviceGroupRadioBoxViewModel));
        RadioBoxVm.Items.Add(new RadioBoxItem("OFF", false));
        RadioBoxVm.Items.Add(new RadioBoxItem("ON", true));
        UpdateDisplayedValues();
        RadioBoxVm.PropertyChanged += RadioBoxVm_PropertyChanged;
    }

    /// <inheritdoc/>
    public override void UpdateDisplayedValues()
    {
        _updateFromParameter = true;
        if (_parameterWithStates != null)
            RadioBoxVm.SelectItemById(_parameterWithStates.ActualStateFlag);
        else if (_booleanParameter != null)
            RadioBoxVm.SelectItemById(_booleanParameter.Value);
        _updateFromParameter = false;
    }

    public override void Dispose()
    {
        RadioBoxVm.PropertyChanged -= RadioBoxVm_PropertyChanged;
        RadioBoxVm.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Reacts to any property name of the radio box, not only the selection.
    /// </summary>
    protected void RadioBoxVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (_updateFromParameter)
            return;
        WriteValueToParameterAndValidate();
        SetReadOnlyFor500Ms();
    }

    private async Task WriteValueToParameterAndValidate()
    {
        try
        {
            // The read-back starts only after the write has finished; if the write throws, the
            // read-back is skipped and the catch block runs.
            await Task.Run(WriteValueToParameter);
            await Task.Run(ValidateWrittenValue);
        }
        catch (Exception)
        {
            // The write or read-back failed, so the radio box shows the parameter's value again.
            UpdateDisplayedValues();
        }
        // Runs after the read-back or its failure, on the thread that called the method.
        UpdateVariableState();
    }

    private void WriteValueToParameter()
    {
        if (_parameterWithStates != null)
            _parameterWithStates.SetActiveState(RadioBoxVm.SelectedItem.ItemId as Enum);
        else if (_booleanParameter is BooleanParameter { Value: var val })
            _booleanParameter.Value = (bool)RadioBoxVm.SelectedItem.ItemId;
    }

    private void ValidateWrittenValue()
    {
        if (_parameterWithStates != null)
            ValidateStateValue();
        if (_booleanParameter != null)
            ValidateBoolValue();
    }

    private void ValidateStateValue()
    {
        // The parameter is refreshed before ActualStateFlag is read, so the selection shows the
        // state the device reports.
        _parameterWithStates.UpdateIfErrorOrUnread();
        RadioBoxVm.SelectItemById(_parameterWithStates.ActualStateFlag);
    }

    private void ValidateBoolValue()
    {
        _booleanParameter.UpdateIfErrorOrUnread();
        RadioBoxVm.SelectItemById(_booleanParameter.Value);
    }

}
