/*
 * Lists the four event categories; only the two position members carry Description text for
 * display.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.Enums
{
#pragma warning disable SA1602, SA1649
    public enum EventCategory
    {
        [Description("Position 0")]
        Position0,
        [Description("Position 1")]
        Position1,
        Environment,
        Info,
    }
}
#pragma warning restore SA1602, SA1649
