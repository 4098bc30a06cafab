/*
 * Same mapping with a long raw value: Scale(19800) gives −1.0. Unscale rounds to the nearest
 * count, midpoints away from zero, before the cast to long.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    internal class LinTableMilliVoltScaling : IDeviceParameterScaling<long, double> //this converter is NOT BIDIRECTIONAL
    {
        public double Scale(long value)
        {
            return (value - 0x00004E20) * 0.005;
        }

        public long Unscale(double value)
        {
            return (long)System.Math.Round(value / 0.005 + 0x00004E20, System.MidpointRounding.AwayFromZero);
        }
    }
}
