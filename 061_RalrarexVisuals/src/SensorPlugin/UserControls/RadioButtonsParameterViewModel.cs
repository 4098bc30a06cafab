/*
 * Radio-button selection bound to a parameter with device states, with one item per device state.
 * Choosing an item writes that state's flag to the parameter on the thread pool and re-reads it.
 * The selection then moves to whatever state the parameter reports. Refreshes from the parameter
 * go through the same SelectedItem setter, while a flag blocks the write-back. Items can also
 * carry a numeric box for a value tied to their state.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using System;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class RadioButtonsParameterViewModel : StateSelectionViewModelBase
{
    private bool _updatingFromParameter;

    public RadioButtonsParameterViewModel(IParameterWithDeviceStates parameter) : base(
        parameter.EnumDeviceStates().Select(deviceState => new DeviceStateItem(deviceState)))
    {
        Parameter = parameter;
        UpdateDisplayedValue();
    }

    public IParameterWithDeviceStates Parameter { get; }

    public void UpdateDisplayedValue()
    {
        UpdateFromParameter();

        // The selection is refreshed first, then each item's attached value box, if it has one.
        Items.OfType<DeviceStateItem>().Apply(item => { item.ValueBoxViewModel?.UpdateDisplayedValue(); });
    }

    public void AddNumericParameter(ILongParameter parameter, Enum correspondingStateFlag)
    {
        // Only the first item whose flag equals the given one gets the box; a flag with no item is
        // ignored.
        var stateItem = Items.OfType<DeviceStateItem>().FirstOrDefault(item => item.Flag.Equals(correspondingStateFlag));
        if (stateItem == null)
        {
            return;
        }
        
        stateItem.ValueBoxViewModel = new NumericBoxViewModel(parameter);
    }

    public override async Task SetSelectedItemAsync(IStateItem value)
    {
        InvokeInputHandlingStarted();

        // Nothing is written when the item is unchanged, when the change comes from
        // UpdateFromParameter, or when the selection is cleared to null.
        if (Set(ref _selectedItem, value, nameof(SelectedItem)) && !_updatingFromParameter)
        {
            if (_selectedItem != null)
            {
                await WriteValueToParameterAndValidate();
            }
        }
        
        InvokeInputHandled();
    }

    private async Task WriteValueToParameterAndValidate()
    {
        await Task.Run(WriteValueToParameter);
        await Task.Run(ValidateWrittenValue);
    }


    private void WriteValueToParameter()
    {
        Parameter?.SetActiveState(SelectedItem.Flag);
    }

    private void ValidateWrittenValue()
    {
        Parameter.UpdateIfErrorOrUnread();

        UpdateFromParameter();
    }

    private void UpdateFromParameter()
    {
        _updatingFromParameter = true;
        // Setting SelectedItem runs SetSelectedItemAsync, which sees the flag and skips writing.
        // If no item matches the reported flag, the selection becomes null.
        SelectedItem = Items.FirstOrDefault(stateItem => stateItem.Flag.Equals(Parameter.ActualStateFlag));
        _updatingFromParameter = false;
    }
}
