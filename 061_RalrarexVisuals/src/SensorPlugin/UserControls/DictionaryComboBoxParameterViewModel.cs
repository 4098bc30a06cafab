/*
 * Binds a numeric parameter to a combo box of named preset values plus an item titled Custom,
 * whose number comes from a separate value box. Selecting an item parses its value, or the custom
 * text, and writes it to ScaledValue on a worker thread. It then validates the parameter and
 * re-matches the selection. Matching allows a difference of up to 0.01, and a value with no preset
 * match selects Custom.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class DictionaryComboBoxParameterViewModel : DictionaryComboBoxViewModel
{
    private readonly IValueBoxViewModel _customVm;
    private bool _updatingFromParameter;

    public DictionaryComboBoxParameterViewModel(INumericParameter parameter, IValueBoxViewModel customVm, Dictionary<string, object> predefinedValues)
        : base(predefinedValues)
    {
        _customVm = customVm;
        Parameter = parameter;
        // InitializeSelection must run first because UpdateFromParameter dereferences
        // SelectedItem.Title. predefinedValues must not be empty, or Items.Last throws.
        InitializeSelection();
        UpdateDisplayedValue();
    }

    public static string CustomText => "Custom";

    public INumericParameter Parameter { get; }

    public void UpdateDisplayedValue()
    {
        UpdateFromParameter();
        Items
            .OfType<DeviceStateItem>()
            .Apply(item => item.ValueBoxViewModel?.UpdateDisplayedValue());
    }

    public override async Task SetSelectedItemAsync(IDictionaryStateItem value)
    {
        InvokeInputHandlingStarted();
        if (Set(ref _selectedItem, value, nameof(SelectedItem)) && !_updatingFromParameter && _selectedItem != null)
        {
            await WriteValueToParameterAndValidate();
        }

        InvokeInputHandled();
    }

    private void InitializeSelection()
    {
        var valueString = Parameter.ScaledValue.ToString(CultureInfo.CurrentCulture);
        // Titles are matched against the current culture's formatting, so 2.5 becomes "2,5" under
        // a comma-decimal culture. With no match, the last item is selected.
        _selectedItem = Items.FirstOrDefault(x => x.Title.Equals(valueString, StringComparison.CurrentCulture))
                        ?? Items.Last();
    }

    private async Task WriteValueToParameterAndValidate()
    {
        await Task.Run(WriteValueToParameter);
        await Task.Run(ValidateWrittenValue);
    }

    private void WriteValueToParameter()
    {
        // Both branches parse with the current culture, and text that doesn't parse leaves the
        // parameter unchanged.
        if (!double.TryParse(SelectedItem.Title.Equals(CustomText, StringComparison.CurrentCulture) ? _customVm.GetText() : SelectedItem.Value.ToString(), out var num))
        {
            return;
        }

        if (Parameter is not null)
        {
            Parameter.ScaledValue = num;
        }
    }

    private void ValidateWrittenValue()
    {
        Parameter.UpdateIfErrorOrUnread();
        UpdateFromParameter();
    }

    private void UpdateFromParameter()
    {
        _updatingFromParameter = true;
        var parameterValue = Parameter.ScaledValue;

        foreach (var item in Items)
        {
            // Null or non-numeric values are skipped. For example, a parameter at 5.004 matches a
            // preset of 5 because the difference, 0.004, is within 0.01.
            if (double.TryParse(item.Value?.ToString(), out var itemValue) && !(Math.Abs(itemValue - parameterValue) > 0.01))
            {
                // While Custom is selected, it stays selected even when the value equals a preset.
                if (!SelectedItem.Title.Equals(CustomText, StringComparison.CurrentCulture))
                {
                    SelectedItem = item;
                }

                _updatingFromParameter = false;
                return;
            }
        }

        // No match found, is custom value
        if (!SelectedItem.Title.Equals(CustomText, StringComparison.CurrentCulture))
        {
            SelectedItem = Items.FirstOrDefault(x => x.Title.Equals(CustomText, StringComparison.CurrentCulture));
        }

        _updatingFromParameter = false;
    }
}
