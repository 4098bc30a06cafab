/*
 * Parses a master identification block: a 12-byte header followed by one port type byte per port.
 * The header holds the block id, vendor id, master id, master type, two feature bytes and the port
 * count. The type bytes are cast straight to the enums, so values without a member stay plain
 * numbers.
 */
using System;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiMasterIdent
    {
        /// <summary>
        /// Members after Unspecific take the next values in order, so Reserved is 1 and W_Master is
        /// 4.
        /// </summary>
        public enum MType : byte
        {
            Unspecific = 0x00,
            Reserved,
            AccordingToV113OrLater,
            FS_Master,
            W_Master
        };

        public enum PType : byte
        {
            ClassA = 0,
            ClassA_PowerOnOff = 1,
            ClassB = 2,
            FS_Port_A = 3,
            FS_Port_withoutOSSDe = 4,
            FS_Port_withOSSDe = 5,
            W_Master = 6,
        };

        public ushort ArgBlockId { get; internal set; }
        public ushort VendorId { get; internal set; }
        public uint MasterId { get; internal set; }
        public MType MasterType { get; internal set; }
        public byte Feature1 { get; internal set; }
        public byte Feature2 { get; internal set; }
        public byte MaxNumberOfPorts { get; internal set; }
        public PType[] PortTypes { get; internal set; }

        public static SmiMasterIdent ParseBytes(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            if (dataBytes.Length < 12)
            {
                throw new Exception($"Not enough bytes to parse SmiMasterIdent. Expected length >= 12 given length {dataBytes.Length} ");
            }

            var masterIdent = new SmiMasterIdent
            {
                ArgBlockId = BitConverter.ToUInt16(dataBytes, 0),
                VendorId = BitConverter.ToUInt16(dataBytes, 2),
                MasterId = BitConverter.ToUInt32(dataBytes, 4),
                MasterType = (MType)dataBytes[8],
                Feature1 = dataBytes[9],
                Feature2 = dataBytes[10],
                MaxNumberOfPorts = dataBytes[11],
            };
            // The port count at byte 11 decides how many bytes are read: a count of 4 needs 16
            // bytes and takes the types from bytes 12-15. A block shorter than 12 plus the count
            // throws IndexOutOfRangeException, and extra trailing bytes are ignored.
            masterIdent.PortTypes = new PType[masterIdent.MaxNumberOfPorts];
            for (byte i = 0; i < masterIdent.MaxNumberOfPorts; i++)
            {
                masterIdent.PortTypes[i] = (PType)dataBytes[12 + i];
            }

            return masterIdent;
        }
    }
}
