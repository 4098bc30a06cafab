/*
 * Lists the selectable port modes, each with a Description text; values are implicit, counting up
 * from Deactivated as zero.
 */
using System.ComponentModel;

namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

public enum PortModeConfiguration
{
    [Description("Deactivated")]
    Deactivated,

    [Description("IO-Link manual")]
    IoLinkManual,

    [Description("IO-Link autostart")]
    IoLinkAutostart,

    [Description("Digital input")]
    IoLinkDigitalInput,
    
    [Description("Digital output")]
    IoLinkDigitalOutput
}
