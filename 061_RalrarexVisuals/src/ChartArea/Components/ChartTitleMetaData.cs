/*
 * Metadata item carrying a chart title string, fixed at construction.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Visuals.ChartArea.Components;

public class ChartTitleMetaData : IMetaData
{
  public ChartTitleMetaData(string chartTitle)
  {
    ChartTitle = chartTitle;
  }

  public string ChartTitle { get; }
}
