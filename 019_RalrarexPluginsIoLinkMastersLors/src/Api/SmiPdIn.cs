/*
 * Parses the process input blocks that Smi raises through PdInValuesReceived: the block id, the
 * Pqi byte, a length byte and the input data.
 */
using System;
using System.Linq;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiPdIn
    {
        /// <summary>
        /// These constants are masks for bits 7, 6 and 5 of Pqi, tested as, for example, (Pqi &amp;
        /// DevErr) != 0.
        /// </summary>
        public static readonly byte PortQualifier = 0x80;

        public static readonly byte DevErr = 0x40;

        public static readonly byte DevCom = 0x20;

        public ushort ArgBlockId { get; set; }
        public byte Pqi { get; set; }
        public byte InputDataLength { get; set; }
        public byte[] InputProcessData { get; set; }

        public static SmiPdIn ParseBytes(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            if (dataBytes.Length < 4)
            {
                throw new Exception($"Not enough bytes to parse SmiPdIn. Expected length >= 4 given length {dataBytes.Length} ");
            }

            // InputProcessData takes every byte from offset 4 to the end, whatever InputDataLength
            // says, so a four-byte block gives an empty array.
            return new SmiPdIn
            {
                ArgBlockId = BitConverter.ToUInt16(dataBytes, 0),
                Pqi = dataBytes[2],
                InputDataLength = dataBytes[3],
                InputProcessData = dataBytes.Skip(4).ToArray()
            };
        }
    }
}
