/*
 * Binds a combo box selection to a parameter's device state in both directions, the same way as
 * the plain parameter combo box, and also passes image items to the base. The parameter is fixed
 * at construction. The initial selection goes through SelectedItem rather than the field, with
 * _updatingFromParameter set so that it is not written back to the parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class ComboBoxWithImageParameterViewModel : ComboBoxWithImageViewModel
{
    private bool _updatingFromParameter;

    public ComboBoxWithImageParameterViewModel(IParameterWithDeviceStates parameter, IEnumerable<IStateItemWithImage> statesWithImages)
        : base(parameter.EnumDeviceStates().Select(deviceState => new DeviceStateItem(deviceState)), statesWithImages)
    {
        Parameter = parameter;
        UpdateDisplayedValue();
    }

    public IParameterWithDeviceStates Parameter { get; }

    public void UpdateDisplayedValue()
    {
        UpdateFromParameter();
        Items
            .OfType<DeviceStateItem>()
            .Apply(item => item.ValueBoxViewModel?.UpdateDisplayedValue());
    }

    public override async Task SetSelectedItemAsync(IStateItem value)
    {
        InvokeInputHandlingStarted();
        // Only a changed, non-null selection made outside UpdateFromParameter is written, while
        // InputHandled still fires in every case.
        if (Set(ref _selectedItem, value, nameof(SelectedItem)) && !_updatingFromParameter && _selectedItem != null)
        {
            await WriteValueToParameterAndValidate();
        }

        InvokeInputHandled();
    }

    private async Task WriteValueToParameterAndValidate()
    {
        // Writing and validating run one after the other off the calling thread, and validation
        // then re-syncs the selection to the parameter's ActualStateFlag.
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
        SelectedItem = Items.FirstOrDefault(stateItem => stateItem.Flag.Equals(Parameter.ActualStateFlag));
        _updatingFromParameter = false;
    }
}
