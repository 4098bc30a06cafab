/*
 * Parses a firmware-info reply into numeric version fields, four NUL-padded ASCII strings and an
 * optional three-word unique ID. The fixed part is 130 bytes: numbers up to offset 18, then 112
 * bytes of text. A reply exactly 12 bytes longer also carries the ID at its end.
 */
using System;
using System.Text;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiFwInfo
    {
        private const int MinLength = 130;
        /// <summary>
        /// The text area starts at offset 18 and spans 16*7 = 112 bytes, ending exactly at
        /// MinLength.
        /// </summary>
        private const int StringStart = 18;
        private const int UniqueIdLength = 12;

        public ushort ArgBlockId { get; private set; }
        public uint FwInfoVersion { get; private set; }
        public byte Major { get; private set; }
        public byte Minor { get; private set; }
        public byte Build { get; private set; }
        public uint UniqueBuildNr { get; private set; }
        public uint SubVersionRev { get; private set; }
        public string Version  { get; private set; }
        public string UniqueBuildStr  { get; private set; }
        public string Type  { get; private set; }
        public string Label  { get; private set; }
        public  uint[] UniqueId { get; private set; }

        public static SmiFwInfo ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length < MinLength)
            {
                throw new Exception($"Not enough bytes to parse SmiFwInfo. Expected length >= {MinLength} given length '{dataBytes.Length}' ");
            }

            // Byte 9 is not read: Build is at offset 8 and UniqueBuildNr starts at 10.
            var fwInfo = new SmiFwInfo
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                FwInfoVersion = bitConverter.ToUInt32(dataBytes, 2),
                Major = dataBytes[6],
                Minor = dataBytes[7],
                Build = dataBytes[8],
                UniqueBuildNr = bitConverter.ToUInt32(dataBytes, 10),
                SubVersionRev = bitConverter.ToUInt32(dataBytes, 14),
                
            };

            // Splitting on NUL with RemoveEmptyEntries drops the padding. Each string is therefore
            // the next non-empty run in the 112-byte area, wherever its slot begins.
            var str = Encoding.ASCII.GetString(dataBytes, StringStart, 16*7).Split(new []{'\0'}, StringSplitOptions.RemoveEmptyEntries);

            // If the text area holds fewer than four non-empty strings, these indexes throw.
            fwInfo.Version = str[0];
            fwInfo.UniqueBuildStr = str[1];
            fwInfo.Type = str[2];
            fwInfo.Label = str[3];

            // Unique Id only for device master
            if (dataBytes.Length - MinLength == UniqueIdLength)
            {
                fwInfo.UniqueId = new uint[3];
                for (var i = 0; i < fwInfo.UniqueId.Length; i++)
                {
                    // Offsets count from Length - 12, so for 142 bytes the three words sit at 130,
                    // 134 and 138.
                    fwInfo.UniqueId[i] = bitConverter.ToUInt32(dataBytes, dataBytes.Length - UniqueIdLength + i*4);
                }
            }
            return fwInfo;
        }
    }
}
