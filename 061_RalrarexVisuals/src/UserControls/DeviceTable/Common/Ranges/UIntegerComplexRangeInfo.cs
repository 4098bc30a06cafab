/*
 * Range information for unsigned integer value lists, passing everything to the generic base.
 */
using System.Collections.Generic;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

public class UIntegerComplexRangeInfo : ComplexRangeInfo<ulong>
{
    public UIntegerComplexRangeInfo(List<AbstractValue> ranges, IDisplayFormatHandler displayFormatHandler,
        IUnit unit = null) : base(
        ranges, displayFormatHandler, unit)
    {
    }
}
