/*
 * Keeps a combo box selection and a numeric parameter's scaled value in step both ways. Choosing a
 * text writes the value mapped to it, and each change of the parameter reselects the text whose
 * value matches within double.Epsilon. The constructor subscribes to the parameter, and Dispose
 * must undo that subscription.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <summary>
/// A labelled choice of given values for a numeric parameter: the texts shown and the value each
/// writes (as the parameter's scaled value). A device value none of them holds selects nothing.
/// </summary>
public class DeviceGroupTextAndComboBoxWithPredefinedValuesViewModel : DeviceGroupComponentBase
{
    private readonly INumericParameter _parameter;
    private readonly IDictionary<string, object> _predefinedValues;
    private string _selectedItem;

    public DeviceGroupTextAndComboBoxWithPredefinedValuesViewModel(INumericParameter parameter, IDictionary<string, object> predefinedValues)
        : base(parameter)
    {
        _parameter = parameter;
        _predefinedValues = predefinedValues;
        DescriptionText = parameter.Title + ":";
        _parameter.ValueChanged += Parameter_ValueChanged;
        UpdateDisplayedValues();
    }

    public IEnumerable<string> Items => _predefinedValues.Keys;

    public string SelectedItem
    {
        get => _selectedItem;
        set
        {
            // Set returns false when the text is unchanged, so picking the same entry again writes
            // nothing; a null selection also writes nothing.
            if (!Set(ref _selectedItem, value) || value == null)
            {
                return;
            }

            // The text must be one of Items; any other key makes the dictionary lookup throw.
            var scaledValue = Convert.ToDouble(_predefinedValues[value]);
            // Skips the write when the device already holds this value.
            if (Math.Abs(_parameter.ScaledValue - scaledValue) > double.Epsilon)
            {
                _parameter.ScaledValue = scaledValue;
            }
        }
    }

    public override void UpdateDisplayedValues()
    {
        // This assigns the field and not the property, so showing a device value never writes it
        // back. With no match the key is null and nothing is selected.
        _selectedItem = _predefinedValues.FirstOrDefault(v => Math.Abs(Convert.ToDouble(v.Value) - _parameter.ScaledValue) <= double.Epsilon).Key;
        NotifyOfPropertyChange(nameof(SelectedItem));
    }

    public override void Dispose()
    {
        // Without this, the parameter would keep calling this disposed view model.
        _parameter.ValueChanged -= Parameter_ValueChanged;
        base.Dispose();
    }

    private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => UpdateDisplayedValues();
}
