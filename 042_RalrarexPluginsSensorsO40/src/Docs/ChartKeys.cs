/*
 * Keys naming the kinds of chart a document can hold.
 */
namespace Ralrarex.Plugins.Sensors.O40.Docs
{
    public enum ChartKeys
    {
        SscBinary, QualityBit, QualityValue, IntensityValue, AlarmBit
    }
}
