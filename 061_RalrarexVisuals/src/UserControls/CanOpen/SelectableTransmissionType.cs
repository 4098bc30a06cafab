/*
 * Lists the transmission types a user can select. Each member carries a Description text for
 * display, and its int value is the number stored. The values skip from 2 straight to 252.
 */
using System.ComponentModel;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    public enum SelectableTransmissionType : int
    {
        [Description("Synchronous acyclic")]
        SynchronousAcyclic = 0,
        [Description("Synchronous every sync")]
        SynchronousEverySync = 1,
        [Description("Synchronous every nth sync")]
        SynchronousEveryNthSync = 2,
        [Description("Synchronous RTR only")]
        SynchronousRTRonly = 252,
        [Description("Event driven RTR only")]
        EventDrivenRTRonly = 253,
        [Description("Event driven manufacturer specific")]
        EventDrivenManufacturerSpecific = 254,
        [Description("Event driven device profile specific")]
        EventDrivenDeviceProfileSpecific = 255,
    }
}
