/*
 * Looks up chart settings by sensor compatibility id, loading each id's configuration from the
 * configuration service once and keeping it in a dictionary cache. TryGetSettingFor returns a
 * matching setting or adds a new one to the cached configuration. Settings that are added or
 * changed stay in memory only, until Dispose writes every cached configuration back under its id
 * and empties the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Configuration;
using MoreLinq;

namespace Ralrarex.Visuals.ChartArea.Configuration;

public class ChartConfigurationManager : IChartConfigurationManager, IDisposable
{
    private readonly IConfigurationService _configurationService;
    private readonly Dictionary<string, ChartConfiguration> _chartConfigCache = new();

    public ChartConfigurationManager(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }

    /// <summary>
    /// Returns false when no stored setting matches. The out value is then a newly created setting
    /// that is already in the cached list, so a second call with the same selector finds it and
    /// returns true.
    /// </summary>
    public bool TryGetSettingFor(IChartSettingSelector chartSettingSelector, out ChartSetting chartSetting)
    {
        var chartConfiguration = GetConfigFor(chartSettingSelector.SensorCompatibilityId);
        chartSetting = chartConfiguration.Settings.FirstOrDefault(
            setting => chartSettingSelector.Matches(setting.UniqueChartId));

        var isAlreadyStored = chartSetting != null;

        if (!isAlreadyStored)
        {
            chartSetting = new ChartSetting(chartSettingSelector.GetUniqueChartId());
            chartConfiguration.Settings.Add(chartSetting);
        }

        return isAlreadyStored;
    }

    public void Dispose()
    {
        // Stores the settings before clearing the cache, because clearing first would drop unsaved
        // settings.
        StoreSettings();
        _chartConfigCache.Clear();
    }

    private void StoreSettings()
    {
        _chartConfigCache.ForEach(config => _configurationService.SetConfig(config.Value, config.Key));
    }

    /// <summary>
    /// Loads at most once per id. Later calls return the same instance, so edits to its Settings
    /// list are kept until Dispose stores them.
    /// </summary>
    private ChartConfiguration GetConfigFor(string sensorCompabilityId)
    {
        if (!_chartConfigCache.ContainsKey(sensorCompabilityId))
        {
            var chartConfiguration = _configurationService.GetConfig<ChartConfiguration>(sensorCompabilityId);
            _chartConfigCache.Add(sensorCompabilityId, chartConfiguration);
        }

        return _chartConfigCache[sensorCompabilityId];
    }
}
