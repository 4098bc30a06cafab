/*
 * Two linear maps between the span 4000..20000 and a limiter's Min..Max range, optionally
 * reversed. Each map is the inverse of the other.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils
{
    public static class FlexTop2212RdtTemperatureInterpreterFunctions
    {
        public static double MapValueToUiLimiterRange(NumericLimiter uiLimiter, double currentValue, bool invertLimiter = false)
        {
            var uiLimiterUpperBound = invertLimiter ? uiLimiter.Min : uiLimiter.Max;

            var uiLimiterStart = invertLimiter ? uiLimiter.Max : uiLimiter.Min;

            // Example with Min 0 and Max 100: 8000 gives 100*(4000/16000)+0 = 25. With
            // invertLimiter set, it gives -100*0.25+100 = 75.
            return (uiLimiterUpperBound - uiLimiterStart) * ((currentValue - 4_000) / 16_000) + uiLimiterStart;
        }

        public static double MapValueFromUiLimiterRange(NumericLimiter uiLimiter, double currentValue, bool invertLimiter = false)
        {
            var uiLimiterUpperBound = invertLimiter ? uiLimiter.Min : uiLimiter.Max;

            var uiLimiterStart = invertLimiter ? uiLimiter.Max : uiLimiter.Min;

            // With Min 0 and Max 100, 25 gives 16000*0.25+4000 = 8000.
            return 16_000 * ((currentValue - uiLimiterStart) / (uiLimiterUpperBound - uiLimiterStart)) + 4_000;
        }
    }
}
