/*
 * Converts process-data output blocks. GetMessageBytes sends the PdOut ID, an enable byte of 1 or
 * 0, a length byte and up to 32 data bytes. ParseBytes reads the same layout back: ID at 0, enable
 * at 2, length at 3 and data from 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    [Serializable]
    public class SmiPdOut
    {
        public static readonly byte OutputEnabled = 1;
        public static readonly byte OutputDisabled = 0;

        public ushort ArgBlockId { get; private set; }
        public byte OutputEnable { get; private set; }
        public byte OutputDataLength { get; private set; }
        public byte[] OutputProcessData { get; private set; }

        public static SmiPdOut ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length < 3)
            {
                throw new Exception($"Not enough bytes to parse SmiPdOut. Expected length >= 3 given length {dataBytes.Length} ");
            }

            // OutputProcessData is every byte from offset 4 on, not sized from OutputDataLength.
            SmiPdOut pdOut = new SmiPdOut
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                OutputEnable = dataBytes[2],
                OutputDataLength = dataBytes[3],
                OutputProcessData = dataBytes.Skip(4).ToArray()
            };
            return pdOut;
        }

        public static byte[] GetMessageBytes(bool enableOutput, byte[] outputData, IBitConverter bitConverter)
        {
            if (outputData == null)
            {
                throw new ArgumentNullException();
            }
            else if (outputData.Length > 32)
            {
                throw new ArgumentOutOfRangeException();
            }

            var pdoutBytes = new List<byte>();
            pdoutBytes.AddRange(bitConverter.GetBytes(SmiArgIds.PdOutArgId));
            // Convert.ToByte maps true to 1 and false to 0, the values of OutputEnabled and
            // OutputDisabled.
            pdoutBytes.Add((Convert.ToByte(enableOutput)));
            // For example, 3 data bytes give a 2 + 1 + 1 + 3 = 7-byte message with 3 in the length
            // byte.
            pdoutBytes.Add((byte)outputData.Length);
            pdoutBytes.AddRange(outputData);

            return pdoutBytes.ToArray();
        }
    }


}
