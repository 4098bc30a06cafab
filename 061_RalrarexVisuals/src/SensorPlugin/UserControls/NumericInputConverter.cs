/*
 * Converts between text and numbers for input boxes, using the description string of a number
 * format as the format passed to ToNumberString. The format is either fixed at construction and
 * changeable with SetNumberFormat, or looked up through a function on every conversion. The
 * parsing overloads delegate to TryParseNumber for double, long, ulong and float and report
 * failure with a zero value. Formatting boxes the value and optionally limits the result length.
 * ValuesAreEqual compares two texts by their parsed double values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class NumericInputConverter : INumericInputConverter, IIntegerInputConverter
{
    /// <summary>
    /// Used only while _format is null; a format set with SetNumberFormat takes precedence over it.
    /// </summary>
    private readonly Func<string>? _formatFunc;
    private readonly int? _maxResultLength;

    private string? _format;

    public NumericInputConverter(NumberFormat numberFormat = NumberFormat.Default, int? maxResultLength = null)
    {
        // The enum's description string is stored, not the enum value.
        _format = EnumUtils.GetDescription(numberFormat);
        _maxResultLength = maxResultLength;
    }

    public NumericInputConverter(Func<NumberFormat> getNumberFormatFunc, int? maxResultLength = null)
    {
        if (getNumberFormatFunc == null)
        {
            throw new ArgumentNullException(nameof(getNumberFormatFunc));
        }

        // The function is called on each formatting, so later format changes are picked up without
        // SetNumberFormat.
        _formatFunc = () => EnumUtils.GetDescription(getNumberFormatFunc.Invoke());
        _maxResultLength = maxResultLength;
    }

    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "This method is part of an interface")]
    public bool TryStringToValue(string valueAsString, out double value)
    {
        var tempValue = 0.0;
        // value stays 0 on a failed parse or a null string; for null, the null-conditional call
        // makes result null, which is not true.
        value = tempValue;
        var result = valueAsString?.TryParseNumber(out tempValue);
        if (result is true)
        {
            value = tempValue;

            return true;
        }

        return false;
    }

    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "This method is part of an interface")]
    public bool TryStringToValue(string valueAsString, out long value)
    {
        // The temporary is a long, so this long overload relies on the long overload of
        // TryParseNumber; values outside long range fail.
        var tempValue = 0L;
        value = tempValue;
        var result = valueAsString?.TryParseNumber(out tempValue);
        if (result is true)
        {
            value = tempValue;

            return true;
        }

        return false;
    }

    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "This method is part of an interface")]
    public bool TryStringToValue(string valueAsString, out ulong value)
    {
        var tempValue = 0UL;
        value = tempValue;
        var result = valueAsString?.TryParseNumber(out tempValue);
        if (result is true)
        {
            value = tempValue;

            return true;
        }

        return false;
    }

    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "This method is part of an interface")]
    public bool TryStringToValue(string valueAsString, out float value)
    {
        var tempValue = 0.0f;
        value = tempValue;
        var result = valueAsString?.TryParseNumber(out tempValue);
        if (result is true)
        {
            value = tempValue;

            return true;
        }

        return false;
    }

    public bool TryValueToString(double value, out string? valueAsString)
    {
        // Casting to object selects the shared overload below instead of this one.
        return TryValueToString((object)value, out valueAsString);
    }

    public bool TryValueToString(float value, out string? valueAsString)
    {
        return TryValueToString((object)value, out valueAsString);
    }

    public bool TryValueToString(long value, out string? valueAsString)
    {
        return TryValueToString((object)value, out valueAsString);
    }

    public bool TryValueToString(ulong value, out string? valueAsString)
    {
        return TryValueToString((object)value, out valueAsString);
    }

    public bool TryValueToString(object value, out string? valueAsString)
    {
        try
        {
            // The length-limited ToNumberString overload is used only when a maximum length was
            // given.
            if (_maxResultLength is null)
            {
                valueAsString = value.ToNumberString((_format ?? _formatFunc!.Invoke())!);
            }
            else
            {
                valueAsString = value.ToNumberString((_format ?? _formatFunc!.Invoke())!, _maxResultLength.Value);
            }

            return true;
        }
        catch
        {
            valueAsString = string.Empty;
            return false;
        }
    }

    public bool ValuesAreEqual(string valueAsString1, string valueAsString2)
    {
        // Both texts must parse, so an unparsable text never equals anything, not even itself.
        // Parsed values are compared as doubles, so 1 and 1.0 match.
        var result1 = valueAsString1.TryParseNumber(out double doubleValue1);
        var result2 = valueAsString2.TryParseNumber(out double doubleValue2);

        if (!result1 || !result2)
        {
            return false;
        }
        return doubleValue1.Equals(doubleValue2);
    }

    public void SetNumberFormat(NumberFormat numberFormat)
    {
        // Setting a fixed format also overrides a format function passed to the other constructor.
        _format = EnumUtils.GetDescription(numberFormat);
    }
}
