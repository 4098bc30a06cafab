/*
 * Extension methods that check a text value against a numeric value range and format a range's
 * bounds and name for display. Each method switches on the range's concrete float, integer or
 * unsigned type and throws ArgumentException for any other type. Bound formatting converges on
 * GetMinOrMaxValue, which decides whether the caller's handler or a fresh decimal handler is used.
 */
using System;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

public static class ValueRangeExtensions
{
    public static bool IsInRange(this ValueRange valueRange, string value)
    {
        // Parses the text with the type's TryParse and then checks the bound. Text that does not
        // parse returns false, so "-5" against an unsigned range fails at parsing.
        switch (valueRange)
        {
            case UIntegerValueRange uIntegerValueRange:
                return ulong.TryParse(value, out var resultUlong) &&
                       uIntegerValueRange.IsInRange(resultUlong);
            case IntegerValueRange integerValueRange:
                return long.TryParse(value, out var resultLong) &&
                       integerValueRange.IsInRange(resultLong);
            case FloatValueRange floatValueRange:
                return float.TryParse(value, out var resultFloat) &&
                       floatValueRange.IsInRange(resultFloat);
            default:
                throw new ArgumentException();
        }
    }

    /// <summary>
    /// Sorts a range by its lower bound, boxed as its own type (the ranges of an item are sorted
    /// by their type).
    /// </summary>
    public static object GetSortableValue(this ValueRange range)
    {
        return range switch
        {
            FloatValueRange floatValueRange => (object)floatValueRange.Min,
            IntegerValueRange integerValueRange => integerValueRange.Min,
            UIntegerValueRange uIntegerValueRange => uIntegerValueRange.Min,
            _ => throw new ArgumentException()
        };
    }

    public static string GetNameDisplayText(this ValueRange valueRange, IDisplayFormatHandler displayFormatHandler)
    {
        // An explicitly set name wins over the numeric text.
        if (valueRange.IsNameExplicitlySet)
        {
            return valueRange.Name;
        }

        return valueRange.GetValueDisplayText(displayFormatHandler);
    }

    /// <summary>
    /// An infinite float bound formats as empty, so that side of the text is blank.
    /// </summary>
    public static string GetValueDisplayText(this ValueRange valueRange, IDisplayFormatHandler displayFormatHandler) =>
        $"{valueRange.GetMinimum(displayFormatHandler)} ... {valueRange.GetMaximum(displayFormatHandler)}";

    /// <summary>
    /// Only the bound is selected here; formatting and the infinity check happen in
    /// GetMinOrMaxValue.
    /// </summary>
    public static string GetMinimum(this ValueRange range, IDisplayFormatHandler displayFormatHandler)
    {
        return range switch
        {
            FloatValueRange floatValueRange =>
                GetMinOrMaxValue(floatValueRange.Min, displayFormatHandler),
            IntegerValueRange integerValueRange =>
                GetMinOrMaxValue(integerValueRange.Min, displayFormatHandler),
            UIntegerValueRange integerValueRange =>
                GetMinOrMaxValue(integerValueRange.Min, displayFormatHandler),
            _ => throw new ArgumentException()
        };
    }

    public static string GetMaximum(this ValueRange range, IDisplayFormatHandler displayFormatHandler)
    {
        return range switch
        {
            FloatValueRange floatValueRange =>
                GetMinOrMaxValue(floatValueRange.Max, displayFormatHandler),
            IntegerValueRange integerValueRange =>
                GetMinOrMaxValue(integerValueRange.Max, displayFormatHandler),
            UIntegerValueRange integerValueRange =>
                GetMinOrMaxValue(integerValueRange.Max, displayFormatHandler),
            _ => throw new ArgumentException()
        };
    }

    private static string GetMinOrMaxValue(object value, IDisplayFormatHandler handler)
    {
        // Float and long values use the caller's handler only when its format type is Number; any
        // other format, such as a hexadecimal one, falls back to a new decimal handler. Unsigned
        // values use any unsigned handler regardless of its format type. An infinite float returns
        // an empty string before any handler is consulted.
        switch (value)
        {
            case float valueFloat:
                if (float.IsInfinity(valueFloat))
                {
                    return string.Empty;
                }
                return handler switch
                {
                    IDisplayFormatHandler<float?> handlerFloat when handler.DisplayFormatType == DisplayFormatType.Number => handlerFloat.FormatForDisplay(valueFloat, 15),
                    _ => new FloatDecDisplayFormatHandler(null).FormatForDisplay(valueFloat, 15)
                };
            case long valueLong:
                return handler switch
                {
                    IDisplayFormatHandler<long?> handlerLong when handler.DisplayFormatType == DisplayFormatType.Number => handlerLong.FormatForDisplay(valueLong, 15),
                    _ => new IntegerDecDisplayFormatHandler(0).FormatForDisplay(valueLong, 15)
                };
            case ulong valueUlong:
                return handler switch
                {
                    IDisplayFormatHandler<ulong?> handlerUlong => handlerUlong.FormatForDisplay(valueUlong, 15),
                    _ => new UIntegerDecDisplayFormatHandler(0).FormatForDisplay(valueUlong, 15)
                };
            default:
                throw new ArgumentException();
        }
    }
}
