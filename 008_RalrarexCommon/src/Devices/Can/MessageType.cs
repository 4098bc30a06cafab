namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Kind of CAN frame; Data is the default value.
/// </summary>
public enum MessageType
{
    Data, // Normal CAN message
    Error, // Error frame
    RTR // Remote transmission request 
}
