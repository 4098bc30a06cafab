/*
 * Keys identifying charts; some are passed to CreateChartSettingSelector for per-chart settings.
 */
namespace Ralrarex.Plugins.Sensors.OF10.Docs
{
    public enum ChartKeys
    {
        Ssc1Binary,
        Ssc4Binary,
        QualityBit,
        QualityValue,
        AttenuationValue,
        IntensityValue,
        Ssc1SwitchCount,
        Ssc4SwitchCount
    }
}
