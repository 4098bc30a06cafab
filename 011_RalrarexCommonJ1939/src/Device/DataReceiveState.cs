namespace Ralrarex.Common.J1939.Device;

/// <summary>
/// Whether the data a device sends reaches this tool, judged by the destination address it sends
/// its PDU1 messages to.
/// </summary>
public enum DataReceiveState
{
    Unknown,
    DataCanBeReceived,
    WrongDestinationAddress,
}
