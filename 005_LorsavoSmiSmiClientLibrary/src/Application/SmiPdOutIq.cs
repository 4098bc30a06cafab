/*
 * Builds and parses the IQ output block: the PdOutIq ID followed by one state byte, named by
 * OutputHigh (1) and OutputLow (0). A parsed reply must be exactly 3 bytes, and the built message
 * has the same shape.
 */
using System;
using System.Collections.Generic;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiPdOutIq
    {
        public ushort ArgBlockId { get; private set; }
        public byte IqSignal { get; private set; }

        public static readonly byte OutputHigh = 1;
        public static readonly byte OutputLow = 0;

        public static SmiPdOutIq ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length != 3)
            {
                throw new Exception($"Not enough bytes to parse SmiPdOut. Expected length == 3 given length {dataBytes.Length} ");
            }

            var pdIn = new SmiPdOutIq
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                IqSignal = dataBytes[2]
            };
            return pdIn;
        }

        /// <summary>
        /// The state byte is sent unchecked, so values other than 0 and 1 go out as given. With a
        /// two-byte ID encoding the message is always 3 bytes.
        /// </summary>
        public static byte[] GetMessageBytes(byte outState, IBitConverter bitConverter)
        {
            var pdoutBytes = new List<byte>();
            pdoutBytes.AddRange(bitConverter.GetBytes(SmiArgIds.PdOutIqArgId));
            pdoutBytes.Add(outState);

            return pdoutBytes.ToArray();
        }
    }


}
