/*
 * Range info for an octet string, which holds only its length and passes no display format
 * handler.
 */
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges
{
  public class OctetStringRangeInfo : RangeInfo
  {
    public OctetStringRangeInfo(int length)
      : base(null)
    {
      Length = length;
    }

    public int Length { get; }

    /// <summary>
    /// There is nothing to recompute, because no rows are derived here.
    /// </summary>
    protected override void UpdateDisplayProperties()
    {
    }
  }
}
