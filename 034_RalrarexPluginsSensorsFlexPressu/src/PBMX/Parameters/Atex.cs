using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

/// <summary>
/// Atex states with codes. State0 and State2 (value 5) share code 0.
/// </summary>
public enum Atex
{
    [Description("0")]
    State0 = 0,

    [Description("1")]
    State1 = 1,

    [Description("0")]
    State2 = 5,

    [Description("9")]
    State3 = byte.MaxValue,
}
