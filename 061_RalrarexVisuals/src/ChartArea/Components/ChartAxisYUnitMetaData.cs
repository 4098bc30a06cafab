/*
 * Metadata item carrying the unit of a chart's Y axis, fixed at construction.
 */
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Components;

public class ChartAxisYUnitMetaData : IMetaData
{
  public ChartAxisYUnitMetaData(Unit unit)
  {
    Unit = unit;
  }

  public Unit Unit { get; }
}
