/*
 * Shows a numeric parameter's scaled value as hexadecimal text and writes parsed hex input back to
 * it. The constructor subscribes to the parameter's value, factor, unit, limiter and offset
 * events, and Dispose removes these subscriptions again. Value, factor and offset changes
 * re-render the text, unit changes update Unit, and limiter changes update the validator's range.
 * Conversion goes through HexInputConverter and range checking through HexInputValidator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;
using System;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class HexBoxViewModel : ValueBoxViewModelBase<INumericParameter>
{
    public HexBoxViewModel(INumericParameter parameter)
        : base(parameter)
    {
        // The handlers stay attached until Dispose, and until then the parameter's events hold a
        // reference to this view model.
        SubscribeToPropertyChangedEvents();
        InitializeInputConverter();
        InitializeInputValidator();
        UpdateDisplayedValue();
    }

    public override void Dispose()
    {
        UnsubscribeFromPropertyChangedEvents();
        base.Dispose();
    }

    public override void UpdateDisplayedValue()
    {
        // ScaledValue is a double, so this call uses the object overload, where Convert.ToInt64
        // rounds to the nearest integer: 10.6 becomes 11 and shows as 0x0B. A value outside the
        // long range leaves the text unchanged.
        if (InputConverter.TryValueToString(Parameter.ScaledValue, out var valueAsText))
        {
            var currentText = GetText();
            // An empty box is filled with false as the second argument. Otherwise the text is
            // replaced, with true, only when it differs, so matching text isn't rewritten.
            if (currentText is null)
            {
                SetText(valueAsText, false);
            }
            else
            {
                if (!currentText.Equals(valueAsText))
                {
                    SetText(valueAsText, true);
                }
            }
        }
    }

    protected override void WriteParameterValue()
    {
        // Text that can't be parsed leaves the parameter unchanged.
        if (TryConvertToValue(GetText(), out var value))
        {
            Parameter.ScaledValue = value;
        }
    }

    private void SubscribeToPropertyChangedEvents()
    {
        Parameter.ValueChanged += Parameter_ValueChanged;
        Parameter.FactorChanged += Parameter_FactorChanged;
        Parameter.UnitChanged += Parameter_UnitChanged;
        Parameter.LimiterChanged += Parameter_LimiterChanged;
        Parameter.OffsetChanged += Parameter_OffsetChanged;
    }

    private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateDisplayedValue();
    }

    private void UnsubscribeFromPropertyChangedEvents()
    {
        Parameter.ValueChanged -= Parameter_ValueChanged;
        Parameter.FactorChanged -= Parameter_FactorChanged;
        Parameter.UnitChanged -= Parameter_UnitChanged;
        Parameter.LimiterChanged -= Parameter_LimiterChanged;
        Parameter.OffsetChanged -= Parameter_OffsetChanged;
    }

    private void Parameter_UnitChanged(object sender, UnitChangedEventArgs e)
    {
        Unit = e.Unit;
    }

    private void Parameter_FactorChanged(object sender, FactorChangedEventArgs e)
    {
        UpdateDisplayedValue();
    }

    private void Parameter_LimiterChanged(object sender, LimiterChangedEventArgs e)
    {
        // Unlike the initial range, these limits are applied without rounding, and the current
        // text is then validated again.
        UpdateRange(e.Limiter.Min, e.Limiter.Max);
    }

    private void Parameter_OffsetChanged(object sender, OffsetChangedEventArgs e)
    {
        UpdateDisplayedValue();
    }

    private void UpdateRange(double minValue, double maxValue)
    {
        if (InputValidator is HexInputValidator hexInputValidator)
        {
            hexInputValidator.MinValue = minValue;
            hexInputValidator.MaxValue = maxValue;
        }

        ValidateDisplayedText();
    }

    private void InitializeInputConverter()
    {
        InputConverter = new HexInputConverter();
    }

    private void InitializeInputValidator()
    {
        InputValidator = new HexInputValidator()
        {
            // Rounding because of spinner spin in / out
            MinValue = Math.Round(Parameter.Limiter.Min, 1),
            MaxValue = Math.Round(Parameter.Limiter.Max, 1)
        };
    }

    /// <summary>
    /// Parses through the long overload of TryStringToValue, and value stays 0 on failure.
    /// </summary>
    private bool TryConvertToValue(string inputText, out long value)
    {
        value = 0;

        if (InputConverter.TryStringToValue(inputText, out long longValue))
        {
            value = longValue;
            return true;
        }

        return false;
    }
}
