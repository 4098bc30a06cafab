/*
 * Parses a combined input/output process-data reply. After the ID, PQI and output-enable bytes
 * come two length-prefixed blocks: the input length at offset 4 with its data, then the output
 * length with its data. Every offset after the first block therefore depends on the input length.
 */
using System;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiPdInOut
    {
        public ushort ArgBlockId { get; private set; }
        public byte Pqi { get; private set; }
        public byte InputDataLength { get; private set; }
        public byte[] InputProcessData { get; private set; }
        public byte OutputEnable { get; private set; }
        public byte OutputDataLength { get; private set; }
        public byte[] OutputProcessData { get; private set; }

        public static readonly byte OutputEnabled = 1;
        public static readonly byte OutputDisabled = 0;

        // PQI Byte
        public static readonly byte PortQualifier = 0x80;
        public static readonly byte DevErr = 0x40;
        public static readonly byte DevCom = 0x20;

        public static SmiPdInOut ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length < 5)
            {
                throw new Exception($"Not enough bytes to parse SmiPdInOut. Expected length >= 5 given length '{dataBytes.Length}' ");
            }

            // Byte 3 is the output enable, read before the input length at offset 4, so the enable
            // flag comes before both data blocks.
            var pdIn = new SmiPdInOut
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                Pqi = dataBytes[2],
                OutputEnable = dataBytes[3],
                InputDataLength = dataBytes[4]
            };

            pdIn.InputProcessData = new byte[pdIn.InputDataLength];
            // A length of 0 is allowed and copies nothing.
            Array.Copy(dataBytes, 5, pdIn.InputProcessData, 0, pdIn.InputDataLength);

            // The output length sits right after the input data. For example, input length 2 puts
            // input data at 5-6, the output length at 7 and output data from 8. Bytes past both
            // blocks are ignored.
            pdIn.OutputDataLength = dataBytes[pdIn.InputDataLength + 5];
            pdIn.OutputProcessData = new byte[pdIn.OutputDataLength];
            Array.Copy(dataBytes, pdIn.InputDataLength + 6, pdIn.OutputProcessData, 0, pdIn.OutputDataLength);

            return pdIn;
        }
    }


}
