/*
 * Fallback range information with nothing to display.
 */
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

public class UnknownRangeInfo : RangeInfo
{
    protected override void UpdateDisplayProperties()
    {
    }

    public UnknownRangeInfo() : base()
    {
    }
}
