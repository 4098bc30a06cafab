namespace Lorsavo.Sdl.SdlClientLibrary.Utils
{
    /// <summary>
    ///   This class provides helper methods concerning the formatIdentifier defined by UDS [S738] D.8.3.
    /// </summary>
    public class FormatIdentifierHelper
    {
        /// <summary>
        ///   UDS service 34 --> data transfer --> parameter formatIdentifier [S738].
        /// </summary>
        /// <param name="memoryAddress">
        ///   The address to be written; will be trimmed to minimum number of bytes.
        /// </param>
        /// <param name="memorySize">
        ///   The size of the data to be transferred; will be trimmed to minimum number of bytes.
        /// </param>
        /// <param name="selectorSize">
        ///   The selector size value for info purpose and to comply with the service definition.
        /// </param>
        /// <returns>
        ///   The format identifier: The high nibble is byte size of the memorySize, the low nibble the byte size of the memoryAddress.
        /// </returns>
        public static byte GetFormatIdentifier(uint memoryAddress, uint memorySize, uint selectorSize)
        {
            // Example: address 0x12345 (3 bytes), size 0x100 (2 bytes) and selector 0 (1 byte)
            // give (2 << 4) + 3 + 1 = 0x24.
            var memoryAddressByteSize = GetSignificantByteLength(memoryAddress);
            var memorySizeByteSize = GetSignificantByteLength(memorySize);
            var selectorSizeByteSize = GetSignificantByteLength(selectorSize);

            return (byte)((memorySizeByteSize << 4) + memoryAddressByteSize + selectorSizeByteSize);
        }

        /// <summary>
        ///   UDS service 34 --> data transfer --> positive response --> parameter lengthFormatIdentifier [S738]
        /// </summary>
        /// <param name="lengthFormatIdentifier">Format Identifier</param>
        /// <returns>The number of byte used to encode the response length</returns>
        public static byte GetBlockLength(byte lengthFormatIdentifier)
        {
            // Example: 0x20 gives 2, and the low nibble is ignored.
            return (byte)(lengthFormatIdentifier >> 4);
        }

        /// <summary>
        /// Removes all unneeded leading 0 bytes from the value
        /// </summary>
        /// <remarks>If the value is "0x00 00 FF FF", the result will be "0xFF FF".</remarks>
        /// <param name="value">The value which is cleaned.</param>
        /// <returns>The value, where the leading zero bytes are removed.</returns>
        public static byte[] GetSignificantBytes(uint value)
        {
            // Zero still yields one byte, {0x00}.
            var numberOfBytes = GetSignificantByteLength(value);
            var result = new byte[numberOfBytes];

            for (int i = 0; i < numberOfBytes; i++)
                result[i] = (byte) (value >> 8 * ((int)numberOfBytes - i - 1));
            return result;
        }

        private static uint GetSignificantByteLength(long value)
        {
            // Index of the highest byte checked, so at most 4 bytes are counted.
            const int maxByteSize = 3;
            uint numberByteSuggestion = maxByteSize;

            // Needed because zero is not > 0 and would take the 0xFF sign path, giving 4.
            if (value == 0)
                return 1;

            var sign = value > 0 ? 0 : 0xFF;
            // Scans from the top byte down and stops at the first shift that leaves bits differing
            // from the sign. Example: for 0xFFFF, >>24 and >>16 give 0 and >>8 gives 0xFF, so the
            // result is 2.
            for (; numberByteSuggestion > 0; numberByteSuggestion--)
            {
                if ((sign ^ value >> (int)(numberByteSuggestion * 8)) != 0)
                    break;
            }

            return numberByteSuggestion + 1;
        }
    }
}
