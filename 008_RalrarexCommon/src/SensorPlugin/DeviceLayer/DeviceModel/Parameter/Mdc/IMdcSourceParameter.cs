/*
 * State parameter selecting the Mdc source among eighteen choices, each with its own query. The
 * choices are level, distance, frequency, Ssc1 to Ssc4, quality, intensity and attenuation values,
 * the process value and its min, max, peak-peak, sample-and-hold and sample-and-hold delta
 * variants, pressure, and process temperature.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Mdc
{
    public interface IMdcSourceParameter : IStateParameter
    {
        bool IsLevelActive();

        bool IsDistanceActive();

        bool IsFrequencyActive();

        bool IsSsc1Active();

        bool IsSsc2Active();

        bool IsSsc3Active();

        bool IsSsc4Active();

        bool IsQualityValueActive();

        bool IsIntensityValueActive();

        bool IsAttenuationValueActive();

        bool IsProcessValueActive();

        bool IsMinProcessValueActive();

        bool IsMaxProcessValueActive();

        bool IsPeakPeakProcessValueActive();

        bool IsSampleAndHoldProcessValueActive();

        bool IsSampleAndHoldDeltaProcessValueActive();

        bool IsPressureActive();

        bool IsProcessTemperatureActive();
}
}
