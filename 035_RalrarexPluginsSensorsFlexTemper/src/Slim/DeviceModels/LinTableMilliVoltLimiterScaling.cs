/*
 * Maps a raw double to a scaled value as (raw − 0x4E20, that is 20000) × 0.005, so 20200 gives
 * 1.0. Unscale reverses this and rounds to a whole count.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    internal class LinTableMilliVoltLimiterScaling : IDeviceParameterScaling<double, double> //this converter is NOT BIDIRECTIONAL
    {
        public double Scale(double value)
        {
            return (value - 0x00004E20) * 0.005;
        }

        public double Unscale(double value)
        {
            return System.Math.Round(value / 0.005 + 0x00004E20, System.MidpointRounding.AwayFromZero);
        }
    }
}
