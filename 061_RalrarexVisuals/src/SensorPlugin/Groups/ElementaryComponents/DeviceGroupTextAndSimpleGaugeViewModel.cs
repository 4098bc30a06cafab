/*
 * Shows a label, a formatted value text and a linear gauge, all fed by one double value handler.
 * The same handler is passed to the LinearGaugeViewModel, so the gauge and the text track the same
 * source. The text is set once at construction and recomputed on every ValueChanged event until
 * Dispose unsubscribes.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.UserControls.Gauges;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public class DeviceGroupTextAndSimpleGaugeViewModel : Screen, IDisposable
{
    private readonly IValueHandler<double> _valueHandler;
    private string _labelText;
    private string _valueText;

    public DeviceGroupTextAndSimpleGaugeViewModel(double minRange, double maxRange, string labelText, Unit unit,
        IValueHandler<double> valueHandler)
    {
        _valueHandler = valueHandler;
        Unit = unit;
        LabelText = labelText;
        
        LinearGaugeVm = new LinearGaugeViewModel(minRange, maxRange, valueHandler);
        // Fills the text right away, so it is not empty before the first change event.
        UpdateValueText();

        _valueHandler.ValueChanged += ValueHandler_ValueChanged;
    }

    public LinearGaugeViewModel LinearGaugeVm { get; }
    public bool IsReadOnly { get; set; }
    public Unit Unit { get; set; }

    public string ValueText
    {
        get => _valueText;
        set
        {
            _valueText = value;
            NotifyOfPropertyChange(nameof(ValueText));
        }
    }

    public string LabelText
    {
        get => _labelText;
        set
        {
            _labelText = value;
            NotifyOfPropertyChange(nameof(LabelText));
        }
    }

    public void Dispose()
    {
        // The handler field is checked for null here and in UpdateValueText.
        if (_valueHandler != null)
        {
            _valueHandler.ValueChanged -= ValueHandler_ValueChanged;
        }
    }

    private void UpdateValueText()
    {
        if ((_valueHandler) != null)
        {
            // The value is formatted with the FixedDecimal format and 15. A null result becomes an
            // empty string.
            ValueText = _valueHandler.GetValue().ToNumberString(NumberFormat.FixedDecimal, 15) ?? "";
        }
    }

    /// <summary>
    /// The value is read again from the handler instead of from the event args.
    /// </summary>
    private void ValueHandler_ValueChanged(object sender, ValueChangedEventArgs<double> e)
    {
        UpdateValueText();
    }
}
