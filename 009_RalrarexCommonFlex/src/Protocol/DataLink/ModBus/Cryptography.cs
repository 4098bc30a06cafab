namespace Ralrarex.Common.Flex.Protocol.DataLink.ModBus;

/// <summary>
/// The check value of ModBus RTU frames: CRC-16 with the reflected polynomial 0xA001, start value
/// 0xFFFF (low byte first on the line, which the data link puts so).
/// </summary>
public static class Cryptography
{
    /// <summary>
    /// The CRC of the first length bytes of data, high byte first, as the sensor check reads it.
    /// </summary>
    public static byte[] CalculateCrc(byte[] data, int length)
    {
        ushort crc = 0xFFFF;
        for (var i = 0; i < length; i++)
        {
            crc ^= data[i];
            for (var bit = 0; bit < 8; bit++)
            {
                crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
        }

        return [(byte)(crc >> 8), (byte)crc];
    }
}
