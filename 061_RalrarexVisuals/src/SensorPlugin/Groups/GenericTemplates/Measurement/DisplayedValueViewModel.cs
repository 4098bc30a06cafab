/*
 * Keeps the formatted text for one numeric reading: changing the value, unit, scale factor or
 * number format rebuilds Text through UpdateText. Each setter calls UpdateText only when Set
 * reports that the stored value actually changed. Text has a private setter, so UpdateText is its
 * only writer.
 */
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;

public class DisplayedValueViewModel : PropertyChangedBase
{
    private NumberFormat _numberFormat;
    private double _scaleFactor;
    private string _text;
    private Unit _unit;
    /// <summary>
    /// NaN marks that no value has arrived yet, so the UpdateText call in the constructor starts
    /// Text as dashes followed by the unit.
    /// </summary>
    private double _lastValue = double.NaN;

    public DisplayedValueViewModel(
        Unit unit = Unit.Gram, NumberFormat numberFormat = NumberFormat.Default, double scaleFactor = 1)
    {
        _unit = unit;
        _numberFormat = numberFormat;
        _scaleFactor = scaleFactor;

        UpdateText();
    }

    public double LastValue
    {
        get
        {
            return _lastValue;
        }

        set
        {
            if (Set(ref _lastValue, value))
            {
                UpdateText();
            }
        }
    }

    public Unit Unit
    {
        get
        {
            return _unit;
        }

        set
        {
            if (Set(ref _unit, value))
            {
                UpdateText();
            }
        }
    }

    public string Text
    {
        get => _text;

        private set => Set(ref _text, value);
    }

    public double ScaleFactor
    {
        get => _scaleFactor;

        set
        {
            if (Set(ref _scaleFactor, value))
            {
                UpdateText();
            }
        }
    }

    public NumberFormat NumberFormat
    {
        get => _numberFormat;

        set
        {
            if (Set(ref _numberFormat, value))
            {
                UpdateText();
            }
        }
    }

    public void UpdateText()
    {
        // Example: LastValue 0.25 with ScaleFactor 1000 formats 250 using NumberFormat, then
        // appends a space and the unit description. A NaN value shows "--- " plus the unit
        // instead. The scale factor only affects the displayed text; LastValue keeps the raw
        // value.
        Text = double.IsNaN(LastValue)
            ? "--- " + _unit.GetDescription()
            : (LastValue * ScaleFactor).ToNumberString(NumberFormat) + " " + _unit.GetDescription();
    }
}
