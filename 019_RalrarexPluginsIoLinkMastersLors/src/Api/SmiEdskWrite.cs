/*
 * Builds and parses EDSK write arg blocks. GetMessageBytes writes the EdskWrite id, a four-byte
 * timeout, the message type as two bytes and then the raw data, so the data starts at byte 8. Null
 * data throws NullReferenceException, and empty data gives an eight-byte block. ParseBytes splits
 * a block into its id and everything after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiEdskWrite
    {
        /// <summary>
        /// Each value is cast to ushort when written, so the type always takes two bytes in the
        /// block.
        /// </summary>
        public enum MessageType
        {
            Standard = 0,
            NoAnswer = 1,
            AnswerWithTwoLinefeed = 2,
            RxUntilTimeout = 3
        };

        public ushort ArgBlockId { get; private set; }
        public byte[] DataBytes { get; private set; }

        public static SmiEdskWrite ParseBytes(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            if (dataBytes.Length < 2)
            {
                throw new Exception($"Not enough bytes to parse SmiEdskWrite. Expected length >= 2 given length '{dataBytes.Length}' ");
            }
            return new SmiEdskWrite
            {
                ArgBlockId = BitConverter.ToUInt16(dataBytes, 0),
                DataBytes = dataBytes.Skip(2).ToArray()
            };
        }

        public static byte[] GetMessageBytes(
                uint timeOut,
                byte[] dataBytes,
                MessageType mType
       )
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            var dataList = new List<byte>();
            dataList.AddRange(BitConverter.GetBytes(SmiArgIds.EdskWrite));
            dataList.AddRange(BitConverter.GetBytes(timeOut));
            dataList.AddRange(BitConverter.GetBytes((ushort)mType));
            dataList.AddRange(dataBytes);
            return dataList.ToArray();
        }
    }
}
