/*
 * Parses a master-identification reply. A 12-byte fixed part holds the IDs, master type, two
 * feature bytes and the port count. One port-type byte per port follows, and the count at offset
 * 11 decides how many of those bytes are read into PortTypes.
 */
using System;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiMasterIdent
    {
        public enum MType : byte
        {
            Unspecific = 0x00,
            Reserved = 0x01,
            AccordingToV113OrLater = 0x02,
            FS_Master = 0x03,
            W_Master = 0x04
        };

        public enum PType : byte
        {
            ClassA = 0x00,
            ClassA_PowerOnOff = 0x01,
            ClassB = 0x02,
            FS_Port_A = 0x03,
            FS_Port_withoutOSSDe = 0x04,
            FS_Port_withOSSDe = 0x05,
            W_Master = 0x06,
        }


        public ushort ArgBlockId { get; internal set; }
        public ushort VendorId { get; internal set; }
        public uint MasterId { get; internal set; }
        public MType MasterType { get; internal set; }
        public byte Feature1 { get; internal set; }
        public byte Feature2 { get; internal set; }
        public byte MaxNumberOfPorts { get; internal set; }
        public PType[] PortTypes { get; internal set; }

        public static SmiMasterIdent ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length < 12)
            {
                throw new Exception($"Not enough bytes to parse SmiMasterIdent. Expected length >= 12 given length {dataBytes.Length} ");
            }

            var res = new SmiMasterIdent
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                VendorId = bitConverter.ToUInt16(dataBytes, 2),
                MasterId = bitConverter.ToUInt32(dataBytes, 4),
                MasterType = (MType)dataBytes[8],
                Feature1 = dataBytes[9],
                Feature2 = dataBytes[10],
                MaxNumberOfPorts = dataBytes[11]
            };

            // A port count of 0 gives an empty array.
            res.PortTypes = new PType[res.MaxNumberOfPorts];
            for (byte i = 0; i < res.MaxNumberOfPorts; i++)
            {
                // Element i comes from byte 12 + i, and the cast keeps unknown port types as
                // numbers.
                res.PortTypes[i] = (PType)dataBytes[12 + i];
            }

            return res;
        }
    }
}
