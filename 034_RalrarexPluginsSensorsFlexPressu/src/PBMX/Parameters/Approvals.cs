/*
 * Approval states mapped to one-character codes through Description attributes. Codes match the
 * values for 0 through 7.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public enum Approvals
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

    /// <summary>
    /// This member is stored as 255, not 8, yet carries code 9.
    /// </summary>
    [Description("9")]
    State8 = byte.MaxValue,
}
