/*
 * Measurement selections; Mv carries a Description of mV for display.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils
{
    public enum MeasurementStates
    {
        Current,
        Temperature,
        Range,
        Ohm,
        [Description("mV")]
        Mv,
    }
}
