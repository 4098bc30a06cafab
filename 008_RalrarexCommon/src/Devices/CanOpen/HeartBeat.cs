/*
 * Holds the heartbeat state bytes. These differ from NmtState: Operational is 5 here but 3 there,
 * and PreOperational is 127 here but 2 there.
 */
namespace Ralrarex.Common.Devices.CanOpen;

public enum HeartBeat
{
    BootUp = 0,
    Stopped = 4,
    Operational = 5,
    PreOperational = 127
}
