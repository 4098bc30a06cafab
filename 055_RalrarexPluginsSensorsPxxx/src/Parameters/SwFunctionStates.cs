/*
 * Enumerations of output function states. Each overlay state carries Description text, and each
 * single-member switch enum holds one hexadecimal value.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters;

public enum OverlayFunctionStates
{
    [Description("Off - No Overlay Function")]
    Off = 0,

    [Description("On Alarm - High")]
    OnAlarmHigh = 1,

    [Description("On Alarm - Low")]
    OnAlarmLow = 2,

    [Description("On Alarm - High Impendance")]
    OnAlarmHighImpedance = 3
}

public enum Sw1Output1FunctionStates
{
    SSC1 = 0x100
}

public enum Sw2Output1FunctionStates
{
    SSC2 = 0x200
}
