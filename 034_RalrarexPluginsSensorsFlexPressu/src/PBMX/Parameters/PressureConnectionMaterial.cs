using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

/// <summary>
/// Pressure connection material states mapped to one-character codes that mix digits and letters.
/// Codes do not follow the values: State0 has code 2, and the byte.MaxValue member has code 9.
/// </summary>
public enum PressureConnectionMaterial
{
    [Description("2")]
    State0 = 0,

    [Description("3")]
    State1 = 1,

    [Description("4")]
    State2 = 2,

    [Description("5")]
    State3 = 3,

    [Description("H")]
    State4 = 4,

    [Description("T")]
    State5 = 5,

    [Description("6")]
    State6 = 6,

    [Description("E")]
    State7 = 7,

    [Description("F")]
    State8 = 8,

    [Description("S")]
    State9 = 9,

    [Description("9")]
    State10 = byte.MaxValue,
}
