/*
 * Converts a data-storage argument block to and from bytes. The block is a 14-byte header (ID,
 * parameter checksum, vendor ID, device ID, function ID) followed by a run of ISDU objects. Each
 * object is a 2-byte index, a 1-byte subindex, a 1-byte length and that many data bytes.
 * GetMessageBytes and ParseBytes share this layout, and the byte order of multi-byte fields comes
 * from the supplied IBitConverter.
 */
using System;
using System.Collections.Generic;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiDataStorage
    {
        public class DsObject
        {
            public DsObject()
            {

            }

            /// <summary>
            /// Takes IsduLength from data.Length, so callers need not set it. The length field is
            /// one byte, so data is expected to hold at most 255 bytes.
            /// </summary>
            public DsObject(ushort index, byte subIndex, byte[] data)
            {
                if (data == null) throw new NullReferenceException();
                IsduIndex = index;
                IsduSubindex = subIndex;
                IsduLength = (byte) data.Length;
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
        /// Writes DataStorageArgId, not dataStorage.ArgBlockId, as the first two bytes. DataObjects
        /// must be set: a null list makes the foreach throw, while an empty list yields just the
        /// 14-byte header.
        /// </summary>
        public static byte[] GetMessageBytes(SmiDataStorage dataStorage, IBitConverter bitConverter)
        {
            var answerBytes = new List<byte>();
            answerBytes.AddRange(bitConverter.GetBytes(SmiArgIds.DataStorageArgId));
            answerBytes.AddRange(bitConverter.GetBytes(dataStorage.ParameterChecksum));
            answerBytes.AddRange(bitConverter.GetBytes(dataStorage.VendorId));
            answerBytes.AddRange(bitConverter.GetBytes(dataStorage.DeviceId));
            // FunctionId is a uint but is sent as 16 bits, matching the two bytes ParseBytes reads
            // at offset 12, so any higher bits are dropped.
            answerBytes.AddRange(bitConverter.GetBytes((ushort) dataStorage.FunctionId));
            foreach (var obj in dataStorage.DataObjects)
            {
                answerBytes.AddRange(bitConverter.GetBytes(obj.IsduIndex));
                answerBytes.Add(obj.IsduSubindex);
                // The length byte written is the stored IsduLength, not IsduData.Length. Objects
                // built with the parameterless constructor therefore need both set consistently.
                answerBytes.Add(obj.IsduLength);
                answerBytes.AddRange(obj.IsduData);
            }

            return answerBytes.ToArray();
        }

        public static SmiDataStorage ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length < 14)
            {
                throw new Exception($"Not enough bytes to parse SmiPdIn. Expected length >= 14 given length {dataBytes.Length} ");
            }

            var smiDataStorage = new SmiDataStorage();
            smiDataStorage.ArgBlockId = bitConverter.ToUInt16(dataBytes, 0);
            smiDataStorage.ParameterChecksum = bitConverter.ToUInt32(dataBytes, 2);
            smiDataStorage.VendorId = bitConverter.ToUInt16(dataBytes, 6);
            smiDataStorage.DeviceId = bitConverter.ToUInt32(dataBytes, 8);
            smiDataStorage.FunctionId = bitConverter.ToUInt16(dataBytes, 12);
            smiDataStorage.DataObjects = new List<DsObject>();
            var i = 14;
            // Each pass consumes 4 bytes of object header plus IsduLength data bytes. For example,
            // six bytes at offset 14 with subindex 1 and length 2 yield a two-byte IsduData and
            // leave i at 20.
            while (i < dataBytes.Length)
            {
                var dsObj = new DsObject();
                dsObj.IsduIndex = bitConverter.ToUInt16(dataBytes, i);
                i += 2; // ushort
                dsObj.IsduSubindex = dataBytes[i++]; // byte
                dsObj.IsduLength = dataBytes[i++]; // byte
                dsObj.IsduData = new byte[dsObj.IsduLength];
                // If fewer bytes remain than the length byte claims, Array.Copy throws, so a
                // truncated trailing object fails the whole parse.
                Array.Copy(dataBytes, i, dsObj.IsduData, 0, dsObj.IsduData.Length);
                i += dsObj.IsduData.Length;
                smiDataStorage.DataObjects.Add(dsObj);
            }

            return smiDataStorage;
        }
    }
}
