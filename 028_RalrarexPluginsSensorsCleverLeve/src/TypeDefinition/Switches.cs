/*
 * Lists the two switches, each with a Description attribute that holds its readable label.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;

public enum Switches
{
    [Description("Switch 1")] Switch1,

    [Description("Switch 2")] Switch2
}
