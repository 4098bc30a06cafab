namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

/// <summary>
/// Decoded error record: a 4-byte time, a 2-byte code and a 1-byte count of remaining errors.
/// </summary>
public class ErrorEvent
{
    public ErrorEvent(byte[] rawData)
    {
        // With fewer than 7 bytes, all three properties stay 0 instead of throwing.
        if (rawData.Length < 7)
        {
            return;
        }

        // BitConverter uses the host byte order, unlike the big-endian converter in
        // MultiAdapterClient, so on a little-endian host bytes 01 00 00 00 read as 1.
        EventTime = BitConverter.ToUInt32(rawData, 0);
        ErrorCode = BitConverter.ToUInt16(rawData, 4);
        ErrorsLeft = rawData[6];
    }
    public uint EventTime { get; }
    public uint ErrorCode { get; }
    public uint ErrorsLeft { get; }
}
