namespace Ralrarex.Common.IoLink.JsonIntegration;

/// <summary>
/// Explicit values keep the numbering stable.
/// </summary>
public enum PortState
{
    NotConnected = 0, // no device connected to port
    Preoperate = 1, // device connected to port, not ready for operation
    Operate = 2, // device connected to port, ready for operation
    Error = 3, // error condition on port, device communication not possible
    Unknown = 4, // the master does not tell the port's state
    Undefined = 5 // the port is not in IO-Link mode, so it has no device state
}
