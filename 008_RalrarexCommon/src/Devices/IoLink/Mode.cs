/*
 * Port operating modes with display descriptions, numbered 0 to 5; zero deactivates the port and
 * is the default.
 */
using System.ComponentModel;

namespace Ralrarex.Common.Devices.IoLink;

public enum Mode
{
    [Description("Deactivated")]
    Deactivated = 0,
    [Description("IO-Link manual")]
    IoLinkManual = 1,
    [Description("IO-Link autostart")]
    IoLink = 2,
    [Description("Digital input")]
    SioInput = 3,
    [Description("Digital output")]
    SioOutput = 4,
    [Description("Digital input/output")]
    SioInOut = 5,
}
