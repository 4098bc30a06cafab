using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

/// <summary>
/// Oil filling states with codes. Values skip 2, so State2 is 3 and State3 is 4.
/// </summary>
public enum OilFilling
{
    [Description("0")]
    State0 = 0,

    [Description("1")]
    State1 = 1,

    [Description("2")]
    State2 = 3,

    [Description("3")]
    State3 = 4,

    [Description("9")]
    State4 = byte.MaxValue,
}
