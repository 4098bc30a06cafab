/*
 * Presents a parameter's device states as combo box items and keeps the selection and the
 * parameter in step both ways. Picking an item writes its flag to the parameter on a worker
 * thread. It then validates the parameter and reselects whichever item matches ActualStateFlag.
 * Reads from the parameter set _updatingFromParameter so that SetSelectedItemAsync doesn't write
 * them back. UpdateUsedParameter swaps the parameter and rebuilds the items on the UI thread.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class ComboBoxParameterViewModel : ComboBoxViewModel
{
    /// <summary>
    /// SetSelectedItemAsync checks this before its first await, so setting it around a synchronous
    /// assignment is enough to block write-back.
    /// </summary>
    protected bool _updatingFromParameter;

    public ComboBoxParameterViewModel(IParameterWithDeviceStates parameter)
        : base(parameter.EnumDeviceStates().Select(deviceState => new DeviceStateItem(deviceState)))
    {
        Parameter = parameter;
        // Parameter must be assigned first because UpdateFromParameter reads its ActualStateFlag.
        // Passing true writes the field directly, so construction raises no change notification.
        UpdateDisplayedValue(true);
    }

    public IParameterWithDeviceStates Parameter { get; private set; }

    public void UpdateDisplayedValue(bool isInitializing = false)
    {
        UpdateFromParameter(isInitializing);
        Items
            .OfType<DeviceStateItem>()
            .Apply(item => item.ValueBoxViewModel?.UpdateDisplayedValue());
    }

    public override async Task SetSelectedItemAsync(IStateItem value)
    {
        TooltipText = value?.Title;
        InvokeInputHandlingStarted();
        // Set returns false when the same item is chosen again. A null value is stored but never
        // written to the parameter.
        if (Set(ref _selectedItem, value, nameof(SelectedItem)) && !_updatingFromParameter && _selectedItem != null)
        {
            await WriteValueToParameterAndValidate();
        }

        InvokeInputHandled();
    }

    public void UpdateUsedParameter(IParameterWithDeviceStates parameter)
    {
        Parameter = parameter;
        Execute.OnUIThread(Items.Clear);
        foreach (var state in Parameter.EnumDeviceStates().Select(deviceState => new DeviceStateItem(deviceState)))
        {
            Execute.OnUIThread(() =>
            {
                Items.Add(state);
            });
        }

        UpdateDisplayedValue();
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

    private void UpdateFromParameter(bool isInitializing = false)
    {
        _updatingFromParameter = true;
        // When no item has a matching flag, the selection becomes null.
        var value = Items.FirstOrDefault(stateItem => stateItem.Flag.Equals(Parameter.ActualStateFlag));
        if (isInitializing)
        {
            _selectedItem = value;
        }
        else
        {
            SelectedItem = value;
        }

        _updatingFromParameter = false;
    }
}
