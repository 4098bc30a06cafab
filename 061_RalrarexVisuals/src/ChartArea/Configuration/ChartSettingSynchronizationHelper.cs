/*
 * Copies chart state between a ChartSetting and a chart view model. Write methods store view-model
 * values in the setting, and Read methods apply setting values to the view model. The static
 * method instead applies a setting to axis configs, and it skips null limits.
 */
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;

namespace Ralrarex.Visuals.ChartArea.Configuration;

public class ChartSettingSynchronizationHelper
{
  private readonly ChartSetting _chartSetting;
  private readonly IChartViewModel _chartVm;

  public ChartSettingSynchronizationHelper(ChartSetting chartSetting, IChartViewModel chartVm)
  {
    _chartSetting = chartSetting;
    _chartVm = chartVm;
  }

  /// <summary>
  /// A stored X maximum exists only when the user set one, so null means unmodified.
  /// </summary>
  public bool AxisXMaxRangeWasModifiedByUser => _chartSetting.MaximumAxisX.HasValue;

  public void WriteAxisYRanges()
  {
    _chartSetting.MinimumAxisY = _chartVm.AxisYRanges.ConfiguredMinimumByUser;
    _chartSetting.MaximumAxisY = _chartVm.AxisYRanges.ConfiguredMaximumByUser;
  }

  public void WriteAxisXMaxRange()
  {
    _chartSetting.MaximumAxisX = _chartVm.AxisXRanges.ConfiguredMaximumByUser;
  }

  public void ReadAxesRanges()
  {
    // A direct cast: a view model that does not also implement ICanSetAxesRangesByUser throws
    // InvalidCastException here.
    var axisVm = (ICanSetAxesRangesByUser)_chartVm;

    // Null values are passed on as-is, unlike in the static method, which skips them.
    axisVm.SetAxisXMaxRangeByUser(_chartSetting.MaximumAxisX);
    axisVm.SetAxisYRangeByUser(_chartSetting.MinimumAxisY, _chartSetting.MaximumAxisY);
  }

  public void WriteAxisYIsReversed()
  {
    _chartSetting.AxisYIsReversed = _chartVm.AxisYIsReversed;
  }

  public void ReadAxisYIsReversed()
  {
    _chartVm.AxisYIsReversed = _chartSetting.AxisYIsReversed;
  }

  public void WriteAxisXIsAutoScaled()
  {
    _chartSetting.AxisXIsAutoScaled = _chartVm.AutoScaleXIsActive;
  }

  public void WriteAxisYIsAutoScaled()
  {
    _chartSetting.AxisYIsAutoScaled = _chartVm.AutoScaleYIsActive;
  }

  public void ReadAxisXIsAutoScaled()
  {
    _chartVm.AutoScaleXIsActive = _chartSetting.AxisXIsAutoScaled;
  }

  public void ReadAxisYIsAutoScaled()
  {
    _chartVm.AutoScaleYIsActive = _chartSetting.AxisYIsAutoScaled;
  }

  public void WriteSelectedStateGraphTitle(string selectedStateGraphTitle)
  {
    _chartSetting.SelectedStateGraphTitle = selectedStateGraphTitle;
  }
    
  public string GetSelectedStateGraphTitle()
  {
    return _chartSetting.SelectedStateGraphTitle;
  }

  public static void ReadAxisConfigsFromSetting(ChartSetting chartSetting, IChartAxisConfig xAxisConfig, IChartAxisConfig yAxisConfig)
  {
    // Only non-null limits overwrite the configs, so earlier config values survive a setting
    // without them.
    if (chartSetting.MinimumAxisY.HasValue)
    {
      yAxisConfig.MinRangeByUser = chartSetting.MinimumAxisY.Value;
    }

    if (chartSetting.MaximumAxisY.HasValue)
    {
      yAxisConfig.MaxRangeByUser = chartSetting.MaximumAxisY.Value;
    }

    if (chartSetting.MaximumAxisX.HasValue)
    {
      xAxisConfig.MaxRangeByUser = chartSetting.MaximumAxisX.Value;
    }

    // Copied unconditionally, so a setting always decides the Y direction.
    yAxisConfig.IsReversed = chartSetting.AxisYIsReversed;
  }

  public void WriteAxisYIsGrowOnlyScaled()
  {
    _chartSetting.GrowOnlyScaleYIsActive = _chartVm.GrowOnlyScaleYIsActive;
  }
}
