/*
 * Event modes with display descriptions; the zero default, Reserved, carries none.
 */
using System.ComponentModel;

namespace Ralrarex.Common.Devices.IoLink;

public enum EventMode
{
    Reserved = 0,
    [Description("Event single shot")]
    SingleShot = 1,
    [Description("Event disappears")]
    Disappears = 2,
    [Description("Event appears")]
    Appears = 3,
}
