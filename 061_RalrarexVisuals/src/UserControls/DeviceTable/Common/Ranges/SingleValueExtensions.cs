/*
 * Extension methods on single values that produce a typed sort key and display text. Display text
 * prefers an explicitly set name and otherwise formats the raw value.
 */
using System;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

public static class SingleValueExtensions
{
    public static object GetSortableValue(this ISingleValue value)
    {
        // Boxes the raw value with its own type. Any other kind of single value throws
        // ArgumentException.
        return value switch
        {
            FloatValueItem floatValueItem => floatValueItem.Value,
            IntegerValueItem integerValueItem => integerValueItem.Value,
            UIntegerValueItem uIntegerValueItem => uIntegerValueItem.Value,
            SubstituteValue substituteValue => substituteValue.Value,
            _ => throw new ArgumentException()
        };
    }

    public static string GetDisplayText(this ISingleValue singleValue, IDisplayFormatHandler displayFormatHandler)
    {
        if (singleValue.IsNameExplicitlySet)
        {
            return singleValue.Name;
        }

        return GetDisplayValue(singleValue, displayFormatHandler);
    }

    public static string GetDisplayValue(this ISingleValue singleValue, IDisplayFormatHandler displayFormatHandler)
    {
        // A typed handler is used only when both the handler type and the value's runtime type
        // match. For example, a long handler given a ulong value, or a null handler, falls through
        // to CultureUtils.ToNumberString with a null format.
        return displayFormatHandler switch
        {
            IDisplayFormatHandler<long?> displayFormatHandlerLong when singleValue.Value is long value =>
                displayFormatHandlerLong.FormatForDisplay(value, 15),
            IDisplayFormatHandler<ulong?> displayFormatHandlerULong when singleValue.Value is ulong value =>
                displayFormatHandlerULong.FormatForDisplay(value, 15),
            IDisplayFormatHandler<float?> displayFormatHandlerFloat when singleValue.Value is float value =>
                displayFormatHandlerFloat.FormatForDisplay(value, 15),
            _ => CultureUtils.ToNumberString(singleValue.Value, null, 15)
        };
    }
}
