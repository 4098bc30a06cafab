/*
 * Shows the bounds of a single value range as Min and Max text, recomputing both whenever the
 * display format changes.
 */
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

public class SimpleRangeInfo : RangeInfo
{
    private readonly ValueRange _valueRange;

    public SimpleRangeInfo(ValueRange valueRange, IDisplayFormatHandler displayFormatHandler = null) : base(
        displayFormatHandler)
    {
        _valueRange = valueRange;
        // This call in the constructor is possible because the override is sealed, and _valueRange
        // is already set by this point.
        UpdateDisplayProperties();
    }

    public string Min { get; private set; }
    public string Max { get; private set; }

    protected sealed override void UpdateDisplayProperties()
    {
        Min = _valueRange.GetMinimum(_displayFormatHandler);
        Max = _valueRange.GetMaximum(_displayFormatHandler);

        NotifyOfPropertyChange(nameof(Min));
        NotifyOfPropertyChange(nameof(Max));
    }
}
