using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

/// <summary>
/// Display states with codes. Three members share code 0, and State2 holds value 3, not 2.
/// </summary>
public enum Display
{
    [Description("0")]
    State0 = 0,

    [Description("0")]
    State1 = 1,

    [Description("0")]
    State2 = 3,

    [Description("9")]
    State3 = byte.MaxValue,
}
