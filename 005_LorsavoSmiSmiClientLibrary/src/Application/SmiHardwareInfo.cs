/*
 * Parses a fixed 22-byte hardware-info reply into a 2-byte ID, an 8-byte ASCII revision at offset
 * 2, and three 32-bit unique-ID words at offsets 10, 14 and 18.
 */
using System;
using System.Text;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiHardwareInfo
    {
        public ushort ArgBlockId { get; private set; }
        public string HwRevision { get; private set; }
        public uint[] UniqueId { get; private set; }

        public static SmiHardwareInfo ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length != 22)
            {
                throw new Exception($"Not enough bytes to parse SmiFwInfo. Expected length == 22 given length {dataBytes.Length}");
            }

            var fwInfo = new SmiHardwareInfo
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                HwRevision = Encoding.ASCII.GetString(dataBytes, 2, 8),
            };

            fwInfo.UniqueId = new uint[3];
            for (var i = 0; i < fwInfo.UniqueId.Length; i++)
            {
                fwInfo.UniqueId[i] = bitConverter.ToUInt32(dataBytes, 10 + i * 4);
            }
            return fwInfo;
        }
    }
}
