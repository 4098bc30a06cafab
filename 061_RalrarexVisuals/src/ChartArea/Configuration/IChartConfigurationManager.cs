/*
 * Looks up a stored ChartSetting through a selector, try-pattern style, and is disposable.
 */
namespace Ralrarex.Visuals.ChartArea.Configuration {
    public interface IChartConfigurationManager : IDisposable {
        bool TryGetSettingFor(IChartSettingSelector chartSettingSelector, out ChartSetting chartSetting);
    }
}
