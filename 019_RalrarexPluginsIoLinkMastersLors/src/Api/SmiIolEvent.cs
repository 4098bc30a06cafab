/*
 * Parses the five-byte event blocks that Smi raises through IolEventReceived: the block id, one
 * qualifier byte and a two-byte event code at offset 3. The qualifier packs four fields, which the
 * IolEvent methods extract by mask and shift.
 */
using System;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiIolEvent
    {
        public enum EvSource : byte
        {
            Device = 0,
            MasterOrPort = 1
        };

        public enum EvType : byte
        {
            Reserved = 0,
            Notification = 1,
            Warning = 2,
            Error = 3
        };

        public enum EvMode : byte
        {
            Reserved = 0,
            SingleShot = 1,
            Disappears = 2,
            Appears = 3
        };

        public enum EvInstance : byte
        {
            Unknown = 0,
            Reserved0 = 1,
            Reserved1 = 2,
            Reserved2 = 3,
            Application = 4
        };


        public ushort ArgBlockId { get; set; }
        public byte EventQualifier { get; set; }
        public ushort EventCode { get; set; }

        /// <summary>
        /// Source is bit 3 of the qualifier. For qualifier 0xF4, mode is bits 7-6 = 3 (Appears),
        /// type is bits 5-4 = 3 (Error), source is bit 3 = 0 (Device) and instance is bits 2-0 = 4
        /// (Application).
        /// </summary>
        public EvSource IolEventSource()
        {
            return (EvSource)((EventQualifier & 0x08) >> 3);
        }

        public EvMode IolEventMode()
        {
            return (EvMode)((EventQualifier & 0xC0) >> 6);
        }

        public EvType IolEventType()
        {
            return (EvType)((EventQualifier & 0x30) >> 4);
        }

        /// <summary>
        /// Instance values 5 to 7 have no named member and come back as plain numeric enum values.
        /// </summary>
        public EvInstance IolEventInstance()
        {
            return (EvInstance)(EventQualifier & 0x07);
        }

        public static SmiIolEvent ParseBytes(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            // Any length other than five throws, including longer blocks.
            if (dataBytes.Length != 5)
            {
                throw new Exception($"Not enough bytes to parse SmiIolEvent. Expected length '5' given length '{dataBytes.Length}' ");
            }

            return new SmiIolEvent
            {
                ArgBlockId = BitConverter.ToUInt16(dataBytes, 0),
                EventQualifier = dataBytes[2],
                EventCode = BitConverter.ToUInt16(dataBytes, 3)
            };
        }
    }
}
