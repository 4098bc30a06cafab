namespace Lorsavo.Sdl.SdlClientLibrary.Utils
{
    public static class UshortExtensions
    {
        /// <summary>
        /// The high byte, e.g. 0x12 of 0x1234.
        /// </summary>
        public static byte Msb(this ushort value) => (byte)(value >> 8);

        /// <summary>
        /// The low byte, e.g. 0x34 of 0x1234.
        /// </summary>
        public static byte Lsb(this ushort value) => (byte)(value & 0xFF);
    }
}
