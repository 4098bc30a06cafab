using System.Runtime.CompilerServices;

namespace Ralrarex.Common.Flex.Utils;
/// <summary>
///     byte[] and byte encoding extension methods
/// </summary>
internal static class ByteExtensions
{
    /// <summary>
    ///     Converts the byte to its hex value string.
    /// </summary>
    /// <param name="b">The value.</param>
    /// <returns></returns>
    public static string ToHexString(this byte b)
    {
        // Forwards to the shared ByteEx helper so the conversion is available here as an
        // extension.
        return Ralrarex.Common.Utils.ByteEx.ToHexString(b);
    }
}
