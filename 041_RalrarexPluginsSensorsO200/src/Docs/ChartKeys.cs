/*
 * Keys naming nine chart entries, from distance through the two switch counts.
 */
namespace Ralrarex.Plugins.Sensors.O200.Docs;

public enum ChartKeys
{
    Distance,
    Ssc1Binary,
    Ssc4Binary,
    QualityBit,
    QualityValue,
    AttenuationValue,
    IntensityValue,
    Ssc1SwitchCount,
    Ssc4SwitchCount,
}
