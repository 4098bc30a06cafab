/*
 * Gives a read-only view of one CAN frame: its ID, microsecond timestamp, DLC, payload, message
 * and error type, and direction.
 */
namespace Ralrarex.Common.Devices.Can;

public interface ICanFrame
{
    uint Id { get; }

    ulong TimestampMicroseconds { get; }

    int Dlc { get; }

    byte[] Data { get; }


    MessageType MessageType { get; }

    ErrorFrameType ErrorType { get; }

    Direction Direction { get; }
}
