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

        // Fields are read big-endian, like the converter in MultiAdapterClient,
        // so bytes 00 00 00 01 read as 1 on any host.
        EventTime = (uint)(rawData[0] << 24 | rawData[1] << 16 | rawData[2] << 8 | rawData[3]);
        ErrorCode = (uint)(rawData[4] << 8 | rawData[5]);
        ErrorsLeft = rawData[6];
    }
    public uint EventTime { get; }
    public uint ErrorCode { get; }
    public uint ErrorsLeft { get; }
}
