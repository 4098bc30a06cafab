/*
 * Disabled and enabled switch values, with explicit underlying numbers 0 and 1.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public enum States
    {
        [Description("Disabled")]
        Disabled = 0,
        [Description("Enabled")]
        Enabled = 1,
    }
}
