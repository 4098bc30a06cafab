namespace Lorsavo.Sdl.SdlClientLibrary.Utils
{
    public static class Crc16CcittCalculator
    {
        /// <summary>
        /// This method calculates the crc16 ccitt of a block of data.
        /// </summary>
        public static ushort CalculateCrc(byte[] data)
        {
            // Same initial value and steps as Crc.Crc16, so both give identical results for the
            // same data. Keep the two in step.
            ushort crc = 0xFFFF;
            foreach (var b in data)
            {
                crc = (ushort)(crc >> 8 | crc << 8);
                crc ^= b;
                crc ^= (ushort) ((crc & 0xf0) >> 4);
                crc ^= (ushort) (crc << 12);
                crc ^= (ushort)((crc & 0xff) << 5);
            }
            return crc;
        }
    }
}
