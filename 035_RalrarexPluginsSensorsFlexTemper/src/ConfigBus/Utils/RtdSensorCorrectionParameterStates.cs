/*
 * RTD sensor correction modes: disabled, or one-, two- or three-point correction as offset, slope
 * or polynomial.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils
{
    public enum RtdSensorCorrectionParameterStates
    {
        Disabled,
        [Description("1 point (offset)")]
        Point1,
        [Description("2 point (slope)")]
        Point2,
        [Description("3 point (polynom)")]
        Point3
    }
}
