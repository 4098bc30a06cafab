/*
 * Keys the docs pass to CreateChartSettingSelector to choose a chart's settings.
 */
namespace Ralrarex.Plugins.Sensors.O500.Docs
{
    public enum ChartKeys
    {
        Ssc1Binary,
        Ssc2Binary,
        QualityBit,
        QualityValue,
        IntensityValue,
        AlarmBit,
        Distance,
        AnalogOutputConfiguration
    }
}
