/*
 * Ways to show a boolean value as one of four text pairs, each written out in its Description
 * attribute.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter
{
    public enum BooleanValueDisplayModeEnum
    {
        [Description("True/False")]
        TrueFalse,
        [Description("On/Off")]
        OnOff,
        [Description("1/0")]
        OneZero,
        [Description("High/Low")]
        HighLow
    }
}
