/*
 * Handles raw EDSK write traffic. GetMessageBytes prefixes caller data with the EdskWrite ID, a
 * 32-bit timeout and a 16-bit message type. ParseBytes splits a reply into its 2-byte ID and
 * whatever bytes follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiEdskWrite
    {
        public ushort ArgBlockId { get; private set; }
        public byte[] DataBytes { get; private set; }

        public static SmiEdskWrite ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length < 2)
            {
                throw new Exception($"Not enough bytes to parse SmiEdskWrite. Expected length >= 2 given length '{dataBytes.Length}' ");
            }

            var pdIn = new SmiEdskWrite
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                DataBytes = dataBytes.Skip(2).ToArray()
            };
            return pdIn;
        }

        public static byte[] GetMessageBytes(uint timeOut, byte[] dataBytes, MessageType mType, IBitConverter bitConverter)
        {
            if (dataBytes == null) throw new NullReferenceException();

            var answerBytes = new List<byte>();
            answerBytes.AddRange(bitConverter.GetBytes(SmiArgIds.EdskWrite));
            answerBytes.AddRange(bitConverter.GetBytes(timeOut));
            // The enum value is sent as 16 bits, giving a header of 2 + 4 + 2 = 8 bytes before the
            // payload, which is appended unchanged.
            answerBytes.AddRange(bitConverter.GetBytes((ushort)mType));
            answerBytes.AddRange(dataBytes);
            return answerBytes.ToArray();
        }

        /// <summary>
        /// Its numeric value is what is sent as the 16-bit field after the timeout.
        /// </summary>
        public enum MessageType
        {
            Standard = 0x0000,
            NoAnswer = 0x0001,
            AnswerWithTwoLinefeed = 0x0002,
            RxUntilTimeout = 0x0003
        }
    }
}
