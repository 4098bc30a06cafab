/*
 * Parses a hardware info block of exactly 22 bytes, and any other length throws. The block holds
 * the id, an eight-character ASCII revision at bytes 2-9, and a unique id as three four-byte words
 * at offsets 10, 14 and 18. The revision string is not trimmed, so it keeps any NUL padding.
 */
using System;
using System.Text;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiHardwareInfo
    {
        public ushort ArgBlockId { get; private set; }
        public string HwRevision { get; private set; }
        public uint[] UniqueId { get; private set; }

        public static SmiHardwareInfo ParseBytes(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            if (dataBytes.Length != 22)
            {
                throw new Exception($"Not enough bytes to parse SmiFwInfo. Expected length == 22 given length {dataBytes.Length}");
            }

            var info = new SmiHardwareInfo
            {
                ArgBlockId = BitConverter.ToUInt16(dataBytes, 0),
                HwRevision = Encoding.ASCII.GetString(dataBytes, 2, 8),
            };

            info.UniqueId = new uint[3];
            for (var i = 0; i < info.UniqueId.Length; i++)
            {
                info.UniqueId[i] = BitConverter.ToUInt32(dataBytes, 10 + i * 4);
            }

            return info;
        }
    }
}
