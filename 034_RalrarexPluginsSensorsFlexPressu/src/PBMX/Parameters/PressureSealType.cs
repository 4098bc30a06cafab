/*
 * Pressure seal type states whose codes equal their values for 0 through 7. The last member is
 * stored as byte.MaxValue (255) but carries code 9.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public enum PressureSealType
{
    [Description("0")]
    State0 = 0,

    [Description("1")]
    State1 = 1,

    [Description("2")]
    State2 = 2,

    [Description("3")]
    State3 = 3,

    [Description("4")]
    State4 = 4,

    [Description("5")]
    State5 = 5,

    [Description("6")]
    State6 = 6,

    [Description("7")]
    State7 = 7,

    [Description("9")]
    State8 = byte.MaxValue,
}
