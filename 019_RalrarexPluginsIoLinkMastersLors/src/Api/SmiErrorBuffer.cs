/*
 * Parses one error buffer chunk: bytes 0-1 are the block id, bytes 2-5 a count of bytes still to
 * read, and everything from byte 6 on is ASCII text. A 26-byte block gives a 20-character
 * MessageChunk, and non-ASCII bytes become '?'.
 */
using System;
using System.Text;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiErrorBuffer
    {
        public ushort ArgBlockId { get; internal set; }
        public uint BytesLeftToRead { get; internal set; }
        public string MessageChunk { get; internal set; }

        public static SmiErrorBuffer ParseBytes(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            if (dataBytes.Length < 4)
            {
                throw new Exception($"Not enough bytes to parse SmiPortStatus. Expected length >= 4 given length {dataBytes.Length} ");
            }

            return new SmiErrorBuffer
            {
                ArgBlockId = BitConverter.ToUInt16(dataBytes, 0),
                BytesLeftToRead = BitConverter.ToUInt32(dataBytes, 2),
                MessageChunk = Encoding.ASCII.GetString(dataBytes, 6, dataBytes.Length-6),
            };
        }
    }
}
