namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Places a bit field into a big-endian IO-Link buffer. Bit offsets count from the lowest bit of
    /// the last byte, as the readers of <see cref="DataEncoder"/> do.
    /// </summary>
    public static class BitPositioner
    {
        /// <summary>
        /// Copies the lowest bitLength bits of the big-endian value into target at bitOffset; the
        /// other bits of target keep their values.
        /// </summary>
        public static void PutBits(byte[] target, byte[] value, int bitLength, int bitOffset)
        {
            for (var i = 0; i < bitLength; i++)
            {
                var sourceByte = value.Length - 1 - i / 8;
                var bit = sourceByte >= 0 && ((value[sourceByte] >> (i % 8)) & 1) == 1;

                var targetBit = bitOffset + i;
                var targetByte = target.Length - 1 - targetBit / 8;
                var mask = (byte)(1 << (targetBit % 8));
                target[targetByte] = bit ? (byte)(target[targetByte] | mask) : (byte)(target[targetByte] & ~mask);
            }
        }
    }
}
