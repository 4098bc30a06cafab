/*
 * Parses the firmware info reply of Smi.SMI_AppFwInfo. The fixed part is 130 bytes: the block id,
 * a four-byte info version, then major, minor and build bytes. Next come one skipped byte at
 * offset 9, four-byte numbers at offsets 10 and 14, and 112 bytes of text from offset 18. A reply
 * exactly 12 bytes longer also carries a unique id as three four-byte words.
 */
using System;
using System.Text;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiFwInfo
    {
        const int MinLength = 130;
        const int StringStart = 18;
        const int UniqueIdLength = 12;

        public ushort ArgBlockId { get; private set; }
        public uint FwInfoVersion { get; private set; }

        public byte Major { get; private set; }
        public byte Minor { get; private set; }

        public byte Build { get; private set; }
        public uint UniqueBuildNr { get; private set; }
        public uint SubVersionRev { get; private set; }
        public string Version { get; private set; }
        public string UniqueBuildStr { get; private set; }
        public string Type { get; private set; }
        public string Label { get; private set; }
        public uint[] UniqueId { get; private set; }


        public static SmiFwInfo ParseBytes(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            if (dataBytes.Length < MinLength)
            {
                throw new Exception($"Not enough bytes to parse SmiFwInfo. Expected length >= {MinLength} given length '{dataBytes.Length}' ");
            }

            var fwInfo = new SmiFwInfo
            {
                ArgBlockId = BitConverter.ToUInt16(dataBytes, 0),
                FwInfoVersion = BitConverter.ToUInt32(dataBytes, 2),
                Major = dataBytes[6],
                Minor = dataBytes[7],
                Build = dataBytes[8],
                UniqueBuildNr = BitConverter.ToUInt32(dataBytes, 10),
                SubVersionRev = BitConverter.ToUInt32(dataBytes, 14),
            };
            // The text area holds NUL-separated ASCII strings, and empty pieces are removed so
            // padding and repeated NULs do not shift the order. The first four pieces become
            // Version, UniqueBuildStr, Type and Label, and fewer than four pieces throw
            // IndexOutOfRangeException.
            var strings = Encoding.ASCII.GetString(dataBytes, StringStart, 112).Split('\0', StringSplitOptions.RemoveEmptyEntries);
            fwInfo.Version = strings[0];
            fwInfo.UniqueBuildStr = strings[1];
            fwInfo.Type = strings[2];
            fwInfo.Label = strings[3];

            // Only a 142-byte reply gets a UniqueId, read from offsets 130, 134 and 138; any other
            // length above 130 leaves it null.
            if (dataBytes.Length-MinLength == UniqueIdLength)
            {
                fwInfo.UniqueId = new uint[3];
                for (int i = 0; i < fwInfo.UniqueId.Length; i++)
                {
                    fwInfo.UniqueId[i] = BitConverter.ToUInt32(dataBytes, dataBytes.Length - UniqueIdLength + (i * 4));
                }
            }

            return fwInfo;
        }
    }
}
