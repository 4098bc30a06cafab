/*
 * Builds and parses the on-request data blocks used by Smi.SMI_DeviceWrite and Smi.SMI_DeviceRead.
 * Each block holds the block id, a two-byte index, a one-byte subindex and then any data, with
 * multi-byte fields in the machine's byte order.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiOnRequestData
    {
        private const byte OnRequestDataBytesOffset = 5;

        public ushort ArgBlockId { get; internal set; }
        public ushort Index { get; internal set; }
        public byte SubIndex { get; internal set; }
        public byte[] OnRequestData { get; internal set; }

        public static SmiOnRequestData ParseBytes(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            if (dataBytes.Length < 4)
            {
                throw new Exception($"Not enough bytes to parse SmiOnRequestData. Expected length >= 4 given length {dataBytes.Length} ");
            }

            var response = new SmiOnRequestData
            {
                ArgBlockId = BitConverter.ToUInt16(dataBytes, 0),
                Index = BitConverter.ToUInt16(dataBytes, 2),
                SubIndex = dataBytes[4],
            };
            // Everything from byte 5 on becomes OnRequestData, and a five-byte block gives an
            // empty array. For the bytes 01 30 10 00 00 7F on a little-endian machine, the index
            // is 0x0010, the subindex 0 and the data 7F.
            response.OnRequestData = new byte[dataBytes.Length - OnRequestDataBytesOffset];
            Array.Copy(dataBytes, OnRequestDataBytesOffset, response.OnRequestData, 0, dataBytes.Length - OnRequestDataBytesOffset);

            return response;
        }

        /// <summary>
        /// Whether data is passed decides the block id. An array, even an empty one, makes a write
        /// block (OnRequestDataArgId) with the data appended, while null makes a five-byte read
        /// block (OnRequestDataReadArgId). Index 0x0010, subindex 0 and data {1, 2} give seven
        /// bytes.
        /// </summary>
        public static byte[] GetMessageBytes(
                ushort index,
                byte subIndex,
                byte[] onRequestBytes = null
       )
        {
            var dataList = new List<byte>();
            if (onRequestBytes != null)
            {
                dataList.AddRange(BitConverter.GetBytes(SmiArgIds.OnRequestDataArgId));
            }
            else
            {
                dataList.AddRange(BitConverter.GetBytes(SmiArgIds.OnRequestDataReadArgId));
            }

            dataList.AddRange(BitConverter.GetBytes(index));
            dataList.Add(subIndex);
            if (onRequestBytes != null)
            {
                dataList.AddRange(onRequestBytes);
            }

            return dataList.ToArray();
        }
    }
}
