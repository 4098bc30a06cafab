/*
 * Base for range infos that show a list of RangeDescriptor rows, with a column header that names
 * the unit when one is given.
 */
using System.Runtime.CompilerServices;
using Ralrarex.Common;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges
{
  public abstract class ComplexRangeInfoBase : RangeInfo
  {
    protected ComplexRangeInfoBase(IUnit unit, IDisplayFormatHandler displayFormatHandler = null)
      : base(displayFormatHandler)
    {
      // A unit whose abbreviation is "mA" gives the header "VALUE [mA]", and a null unit gives
      // plain "VALUE".
      ValueHeader = unit != null ? $"VALUE [{unit.Abbreviation}]" : "VALUE";
    }

    public RangeObservableCollection<RangeDescriptor> RangeInfos { get; } = new RangeObservableCollection<RangeDescriptor>();

    public string ValueHeader { get; }
  }
}
