/*
 * A disabled or enabled state whose Description text matches each member name.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public enum States
{
    [Description("Disabled")]
    Disabled = 0,
    
    [Description("Enabled")]
    Enabled = 1
}
