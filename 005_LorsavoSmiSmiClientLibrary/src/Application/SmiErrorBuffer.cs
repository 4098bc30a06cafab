/*
 * Parses one chunk of an error-buffer reply: a 2-byte ID, a 32-bit count of bytes still to read,
 * and the rest of the reply decoded as ASCII text.
 */
using System;
using System.Text;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiErrorBuffer
    {
        public ushort ArgBlockId { get; internal set; }
        public uint BytesLeftToRead { get; internal set; }
        public string MessageChunk { get; internal set; }

        public static SmiErrorBuffer ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length < 4)
            {
                throw new Exception($"Not enough bytes to parse SmiPortStatus. Expected length >= 4 given length {dataBytes.Length} ");
            }

            var res = new SmiErrorBuffer
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                BytesLeftToRead = bitConverter.ToUInt32(dataBytes, 2),
                MessageChunk = Encoding.ASCII.GetString(dataBytes, 6, dataBytes.Length - 6)
            };
            return res;
        }
    }
}
