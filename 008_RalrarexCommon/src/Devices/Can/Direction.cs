/*
 * Tells whether a CAN item is received or transmitted.
 */
namespace Ralrarex.Common.Devices.Can
{
    public enum Direction
    {
        Receive,
        Transmit
    }
}
