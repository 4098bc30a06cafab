/*
 * Converts a data storage arg block to and from objects. The block is a 14-byte header (block id,
 * parameter checksum, vendor id, device id and function id) followed by any number of entries,
 * each holding an index, a subindex, a length byte and that many data bytes. Multi-byte fields go
 * through BitConverter and so use the machine's byte order. GetMessageBytes always writes
 * DataStorageArgId, while ParseBytes keeps whatever id the block carries in ArgBlockId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiDataStorage
    {
        public class DsObject
        {
            public DsObject()
            { }
            /// <summary>
            /// Null data throws NullReferenceException. The length is cast to a byte, so a 300-byte
            /// array stores IsduLength 44 while IsduData keeps all 300 bytes.
            /// </summary>
            public DsObject(ushort index, byte subIndex, byte[] data)
            {
                if (data == null)
                {
                    throw new NullReferenceException();
                }
                IsduIndex = index;
                IsduSubindex = subIndex;
                IsduLength = (byte)data.Length;
                IsduData = data;
            }

            public ushort IsduIndex { get; set; }
            public byte IsduSubindex { get; set; }
            public byte IsduLength { get; set; }
            public byte[] IsduData { get; set; }
        }
        public ushort ArgBlockId { get; set; }
        public uint ParameterChecksum { get; set; }
        public ushort VendorId { get; set; }
        public uint DeviceId { get; set; }
        public uint FunctionId { get; set; }
        public List<DsObject> DataObjects { get; set; }

        /// <summary>
        /// Writes ID (2), checksum (4), vendor ID (2), device ID (4) and function ID (2, as a
        /// ushort), so objects start at byte 14. IsduLength is written as stored, not recomputed from
        /// IsduData. DataObjects must not be null.
        /// </summary>
        public static byte[] GetMessageBytes(
            SmiDataStorage dataStorage
       )
        {
            var dataList = new List<byte>();
            dataList.AddRange(BitConverter.GetBytes(SmiArgIds.DataStorageArgId));
            dataList.AddRange(BitConverter.GetBytes(dataStorage.ParameterChecksum));
            dataList.AddRange(BitConverter.GetBytes(dataStorage.VendorId));
            dataList.AddRange(BitConverter.GetBytes(dataStorage.DeviceId));
            dataList.AddRange(BitConverter.GetBytes((ushort)dataStorage.FunctionId));
            foreach (var dsObject in dataStorage.DataObjects)
            {
                dataList.AddRange(BitConverter.GetBytes(dsObject.IsduIndex));
                dataList.Add(dsObject.IsduSubindex);
                dataList.Add(dsObject.IsduLength);
                dataList.AddRange(dsObject.IsduData);
            }
            return dataList.ToArray();
        }

        public static SmiDataStorage ParseBytes(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            if (dataBytes.Length < 14)
            {
                throw new Exception($"Not enough bytes to parse SmiPdIn. Expected length >= 14 given length {dataBytes.Length} ");
            }

            var dataStorage = new SmiDataStorage
            {
                ArgBlockId = BitConverter.ToUInt16(dataBytes, 0),
                ParameterChecksum = BitConverter.ToUInt32(dataBytes, 2),
                VendorId = BitConverter.ToUInt16(dataBytes, 6),
                DeviceId = BitConverter.ToUInt32(dataBytes, 8),
                FunctionId = BitConverter.ToUInt16(dataBytes, 12),
                DataObjects = new List<DsObject>()
            };

            // Reads entries until the end of the array, each taking 4 header bytes plus IsduLength
            // data bytes. For the bytes 10 00 02 03 AA BB CC on a little-endian machine, the index
            // is 0x0010, the subindex 2 and the data AA BB CC, and the position moves from 14 to
            // 21. A final entry cut short makes ToUInt16 or Array.Copy throw, and a block of
            // exactly 14 bytes gives an empty list.
            var index = 14;
            while (index < dataBytes.Length)
            {
                var dsObject = new DsObject();
                dsObject.IsduIndex = BitConverter.ToUInt16(dataBytes, index);
                index +=2;
                dsObject.IsduSubindex = dataBytes[index++];
                dsObject.IsduLength = dataBytes[index++];
                dsObject.IsduData = new byte[dsObject.IsduLength];
                Array.Copy(dataBytes, index, dsObject.IsduData, 0, dsObject.IsduData.Length);
                index+= dsObject.IsduData.Length;
                dataStorage.DataObjects.Add(dsObject);
            }

            return dataStorage;
        }
    }
}
