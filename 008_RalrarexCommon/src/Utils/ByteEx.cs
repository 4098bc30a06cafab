namespace Ralrarex.Common.Utils;

/// <summary>
/// Text forms of bytes.
/// </summary>
public static class ByteEx
{
    /// <summary>
    /// Two upper-case hex digits, e.g. 0x0A gives "0A".
    /// </summary>
    public static string ToHexString(byte value)
    {
        return value.ToString("X2");
    }
}
