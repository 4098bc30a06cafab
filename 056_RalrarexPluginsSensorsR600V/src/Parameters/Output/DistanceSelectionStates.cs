/*
 * Distance selection choices numbered 0 to 3, each with a Description attribute that gives a
 * readable label.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Output;

public enum DistanceSelectionStates
{
    [Description("Strongest")]
    Strongest = 0,
    [Description("Closest")]
    Closest = 1,
    [Description("Farthest")]
    Farthest = 2,
    [Description("Filter out")]
    FilterOut = 3
}
