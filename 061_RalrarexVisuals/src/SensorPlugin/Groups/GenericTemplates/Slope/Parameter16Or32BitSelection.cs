/*
 * Which parameter widths apply: 16 bit, 32 bit or both, labelled by Description.
 */
using System.ComponentModel;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Slope;

public enum Parameter16Or32BitSelection {
    [Description("16 bit")]
    Bit16,

    [Description("32 bit")]
    Bit32,

    [Description("16 & 32 bit")]
    Bit16And32,
}
