/*
 * Identifies a chart by sensor compatibility id and unique id for setting matching.
 */
namespace Ralrarex.Visuals.ChartArea.Configuration;

public interface IChartSettingSelector {
    string SensorCompatibilityId { get; }
    string GetUniqueChartId();
    bool Matches(string uniqueChartIdOfChartSetting);
}
