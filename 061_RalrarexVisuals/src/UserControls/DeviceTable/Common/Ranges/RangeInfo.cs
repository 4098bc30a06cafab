/*
 * Describes the allowed range of a data item for display and picks the matching subclass through
 * the two Create factories. A handler that supports several selectable formats is subscribed to,
 * and each format change calls UpdateDisplayProperties so subclasses can recompute their text.
 * Because that subscription holds a reference to this object, Dispose must be called to release
 * it.
 */
using System;
using System.Linq;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Caliburn.Micro;
using Range = Ralrarex.Common.Import.IoLink.DataItem.Range;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

public abstract class RangeInfo : PropertyChangedBase, IDisposable
{
    protected readonly IDisplayFormatHandler _displayFormatHandler;
    private readonly IMultiDisplayFormatHandler _multiDisplayFormatHandler;

    protected RangeInfo(IDisplayFormatHandler displayFormatHandler = null)
    {
        _displayFormatHandler = displayFormatHandler;

        // Only multi-format handlers raise format changes, so a plain handler or a null handler
        // leaves _multiDisplayFormatHandler null and subscribes nothing.
        if (displayFormatHandler is IMultiDisplayFormatHandler multiDisplayFormatHandler)
        {
            _multiDisplayFormatHandler = multiDisplayFormatHandler;
            multiDisplayFormatHandler.SelectedFormatChanged += MultiDisplayFormatHandler_SelectedFormatChanged;
        }
    }

    public void Dispose()
    {
        // Removes the subscription made in the constructor; when none was made this does nothing.
        _multiDisplayFormatHandler?.Do(x => x.SelectedFormatChanged -= MultiDisplayFormatHandler_SelectedFormatChanged);
    }

    protected abstract void UpdateDisplayProperties();

    private void MultiDisplayFormatHandler_SelectedFormatChanged(object sender, EventArgs e)
    {
        UpdateDisplayProperties();
    }

    public static RangeInfo Create(IDataItem dataItem, IDisplayFormatHandler displayFormatHandler,
        IUnit unit = null)
    {
        // String and octet string items ignore the handler and unit. Any other item type that is
        // not numerical gets UnknownRangeInfo.
        switch (dataItem)
        {
            case NumericalItemBase numericalItemBase:
                return Create(numericalItemBase.Range, displayFormatHandler, unit);
            case StringItem stringItem:
                return new StringRangeInfo(stringItem.FixedLength, stringItem.Encoding);
            case OctetStringItem octetStringItem:
                return new OctetStringRangeInfo(octetStringItem.FixedLength);
            default:
                return new UnknownRangeInfo();
        }
    }

    public static RangeInfo Create(Range range, IDisplayFormatHandler displayFormatHandler, IUnit unit)
    {
        // The order of checks decides the result. A lone ValueRange becomes SimpleRangeInfo.
        // Otherwise any float entry wins over integer entries, and integer entries win over
        // unsigned ones, so a list mixing a float range with an integer item becomes
        // FloatComplexRangeInfo. An empty list, or one with no recognised entry, becomes
        // UnknownRangeInfo. The range itself must not be null.
        if (range.Ranges.Count == 1 && range.Ranges[0] is ValueRange valueRange)
        {
            return new SimpleRangeInfo(valueRange, displayFormatHandler);
        }
        if (range.Ranges.Any(r => r is FloatValueRange) || range.Ranges.Any(r => r is FloatValueItem))
        {
            return new FloatComplexRangeInfo(range.Ranges, displayFormatHandler, unit);
        }
        if (range.Ranges.Any(r => r is IntegerValueRange) || range.Ranges.Any(r => r is IntegerValueItem))
        {
            return new IntegerComplexRangeInfo(range.Ranges, displayFormatHandler, unit);
        }
        if (range.Ranges.Any(r => r is UIntegerValueRange) || range.Ranges.Any(r => r is UIntegerValueItem))
        {
            return new UIntegerComplexRangeInfo(range.Ranges, displayFormatHandler, unit);
        }
        return new UnknownRangeInfo();
    }
}
