/*
 * Two breakdown options, up-scale or down-scale, each with a display description.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils
{
    public enum OutputCurrentBreakdownParameterStates
    {
        [Description("Up-scale")]
        UpScale,

        [Description("Down-scale")]
        DownScale,
    }
}
