/*
 * Left margin widths, carried in DefaultValue attributes: 52 for Default, 67 for Extended.
 */
using System.ComponentModel;

namespace Ralrarex.Visuals.ChartArea.Charts;

public enum LeftChartMargin
{
    [DefaultValue(52d)]
    Default,

    [DefaultValue(67d)]
    Extended
}
