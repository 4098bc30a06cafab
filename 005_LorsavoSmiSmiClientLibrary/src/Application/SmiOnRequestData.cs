/*
 * Reads and writes on-request data addressed by a 16-bit index and a subindex. GetMessageBytes
 * builds a write request (ID 0x3000 plus payload) when bytes are given and a read request (ID
 * 0x3001, no payload) when they are null. ParseBytes splits a reply into ID, index, subindex and
 * the data from offset 5.
 */
using System;
using System.Collections.Generic;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiOnRequestData
    {
        /// <summary>
        /// Data follows the 2-byte ID, the 2-byte index and the 1-byte subindex, hence offset 5.
        /// </summary>
        private const byte OnRequestDataBytesOffset = 5;
        public ushort ArgBlockId { get; internal set; }
        public ushort Index { get; internal set; }
        public byte SubIndex { get; internal set; }
        public byte[] OnRequestData { get; internal set; }

        public static SmiOnRequestData ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length < 4)
            {
                throw new Exception($"Not enough bytes to parse SmiOnRequestData. Expected length >= 4 given length {dataBytes.Length} ");
            }

            var res = new SmiOnRequestData
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                Index = bitConverter.ToUInt16(dataBytes, 2),
                SubIndex = dataBytes[4],
                OnRequestData = new byte[dataBytes.Length - OnRequestDataBytesOffset],
            };

            Array.Copy(dataBytes, OnRequestDataBytesOffset, res.OnRequestData, 0,
                dataBytes.Length - OnRequestDataBytesOffset);

            return res;
        }

        public static byte[] GetMessageBytes(ushort index, byte subIndex, IBitConverter bitConverter, byte[] onRequestBytes = null)
        {
            var pdoutBytes = new List<byte>();
            // Null and empty differ: an empty array still selects the write ID and adds no data
            // bytes, while null selects the read ID.
            if (onRequestBytes != null)
            {
                pdoutBytes.AddRange(bitConverter.GetBytes(SmiArgIds.OnRequestDataArgId));
            }
            else
            {
                pdoutBytes.AddRange(bitConverter.GetBytes(SmiArgIds.OnRequestDataReadArgId));
            }
            // ID, index and subindex make 5 bytes before any payload, the same offset ParseBytes
            // uses.
            pdoutBytes.AddRange(bitConverter.GetBytes(index));
            pdoutBytes.Add(subIndex);
            if (onRequestBytes != null)
            {
                pdoutBytes.AddRange(onRequestBytes);
            }

            return pdoutBytes.ToArray();
        }
    }
}
