namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// A CAN frame as a channel received or sent it; built through the Create methods.
/// </summary>
public class CanFrame : ICanFrame
{
    private CanFrame(uint id, ulong timestampMicroseconds, int dlc, byte[] data, bool extendedCanFrame,
        MessageType messageType, ErrorFrameType errorType, Direction direction)
    {
        Id = id;
        TimestampMicroseconds = timestampMicroseconds;
        Dlc = dlc;
        Data = data;
        ExtendedCanFrame = extendedCanFrame;
        MessageType = messageType;
        ErrorType = errorType;
        Direction = direction;
    }

    public uint Id { get; }

    public ulong TimestampMicroseconds { get; }

    public int Dlc { get; }

    public byte[] Data { get; }

    /// <summary>
    /// True for a 29-bit identifier, false for an 11-bit one.
    /// </summary>
    public bool ExtendedCanFrame { get; }

    public MessageType MessageType { get; }

    public ErrorFrameType ErrorType { get; }

    public Direction Direction { get; }

    public static CanFrame CreateReceiveDataFrame(uint id, ulong timestampMicroseconds, int dlc, byte[] data, bool extendedCanFrame)
    {
        return new CanFrame(id, timestampMicroseconds, dlc, data, extendedCanFrame, MessageType.Data, ErrorFrameType.None, Direction.Receive);
    }

    public static CanFrame CreateTransmitDataFrame(uint id, ulong timestampMicroseconds, int dlc, byte[] data, bool extendedCanFrame)
    {
        return new CanFrame(id, timestampMicroseconds, dlc, data, extendedCanFrame, MessageType.Data, ErrorFrameType.None, Direction.Transmit);
    }

    /// <summary>
    /// An error frame has no identifier and no payload.
    /// </summary>
    public static CanFrame CreateErrorFrame(ulong timestampMicroseconds, ErrorFrameType errorType)
    {
        return new CanFrame(0, timestampMicroseconds, 0, [], false, MessageType.Error, errorType, Direction.Receive);
    }
}
