/*
 * Per-chart settings record keyed by UniqueChartId. A null axis limit means no user value was
 * stored. The parameterless constructor allows creation without an id.
 */
namespace Ralrarex.Visuals.ChartArea.Configuration;

public class ChartSetting
{
  public ChartSetting()
  {   
  }
  
  public ChartSetting(string uniqueChartId)
  {
    UniqueChartId = uniqueChartId;
  }

  public string UniqueChartId { get; set; }
  public double? MinimumAxisY { get; set; }
  public double? MaximumAxisY { get; set; }
  public double? MaximumAxisX { get; set; }
  public bool AxisYIsReversed { get; set; }
  public bool AxisXIsAutoScaled { get; set; }
  public bool AxisYIsAutoScaled { get; set; }
  public string SelectedStateGraphTitle { get; set; }
  public bool GrowOnlyScaleYIsActive { get; set; }
}
