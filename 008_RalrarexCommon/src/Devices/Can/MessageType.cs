namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Kind of CAN frame; Data is the default value.
/// </summary>
public enum MessageType
{
    Data, // Normal CAN message
    Error, // Error frame
    RTR, // Remote transmission request 
    Permanent // Data frame of another kind, shown in the trace as a data frame
}
