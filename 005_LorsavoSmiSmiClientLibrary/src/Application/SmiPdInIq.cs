/*
 * Parses an exactly 3-byte IQ input reply into its 2-byte ID and one signal byte, whose values
 * InputHigh (1) and InputLow (0) name.
 */
using System;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiPdInIq
    {
        public ushort ArgBlockId { get; private set; }
        public byte IqSignal { get; private set; }

        public static readonly byte InputHigh = 1;
        public static readonly byte InputLow = 0;

        public static SmiPdInIq ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length != 3)
            {
                throw new Exception($"Not enough bytes to parse SmiPdInIq. Expected length == 3 given length {dataBytes.Length} ");
            }

            var pdIn = new SmiPdInIq
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                IqSignal = dataBytes[2]
            };
            return pdIn;
        }
    }
}
