/*
 * Parses a process-data input reply into its ID, the port qualifier byte, the declared input
 * length and the input bytes that follow.
 */
using System;
using System.Linq;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiPdIn
    {
        public ushort ArgBlockId { get; set; }
        /// <summary>
        /// Test it with the PortQualifier, DevErr and DevCom masks below, for example (Pqi &amp;
        /// DevErr) != 0 for bit 6.
        /// </summary>
        public byte Pqi { get; set; }
        public byte InputDataLength { get; set; }
        public byte[] InputProcessData { get; set; }

        // PQI Byte
        public static readonly byte PortQualifier = 0x80;
        public static readonly byte DevErr = 0x40; 
        public static readonly byte DevCom = 0x20;

        public static SmiPdIn ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length < 4)
            {
                throw new Exception($"Not enough bytes to parse SmiPdIn. Expected length >= 4 given length {dataBytes.Length} ");
            }

            // InputProcessData is every byte from offset 4 on. InputDataLength is stored as
            // received and is not used to size it.
            var pdIn = new SmiPdIn
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                Pqi = dataBytes[2],
                InputDataLength = dataBytes[3],
                InputProcessData = dataBytes.Skip(4).ToArray()
            };
            return pdIn;
        }
    }


}
