/*
 * Builds a chart's settings id from the sensor identity's UniqueId and the chart key, and matches
 * stored settings against it.
 */
using System;
using Ralrarex.Common.Devices;

namespace Ralrarex.Visuals.ChartArea.Configuration;

public class ChartSettingSelector : IChartSettingSelector
{
  private readonly Enum _chartKey;
  private readonly IIdentity _sensorIdentity;

  public ChartSettingSelector(IIdentity sensorIdentity, string sensorCompatibilityId, Enum chartKey)
  {
    SensorCompatibilityId = sensorCompatibilityId;
    _sensorIdentity = sensorIdentity;
    _chartKey = chartKey;
  }

  public string SensorCompatibilityId { get; }
 
  public string GetUniqueChartId()
  {
    // An enum key formats as its name, so a sensor id "A1" with key Pressure gives "A1_Pressure".
    return $"{_sensorIdentity.UniqueId}_{_chartKey}";
  }

  public bool Matches(string uniqueChartIdOfChartSetting)
  {
    // Exact, case-sensitive comparison; a null argument gives false.
    return GetUniqueChartId().Equals(uniqueChartIdOfChartSetting);
  }
}
