namespace Ralrarex.Common.Utils
{
    /// <summary>
    ///     Endianness DataType.
    /// </summary>
    public enum Endianness
    {
        /// <summary>
        /// Unspecified leaves the byte order to the protocol.
        /// </summary>
        Unspecified,
        LittleEndian,
        BigEndian
    }
}
