/*
 * Parses a fixed 5-byte event reply into an ID, a one-byte event qualifier and a 16-bit event
 * code. The four accessor methods split the qualifier's bit fields into source, mode, type and
 * instance enums.
 */
using System;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiIolEvent
    {
        public ushort ArgBlockId { get; set; }
        public byte EventQualifier { get; set; }
        public ushort EventCode { get; set; }

        public enum EvSource : byte
        {
            Device = 0x00,
            MasterOrPort = 0x01,
        };

        public enum EvMode : byte
        {
            Reserved = 0x00,
            SingleShot = 0x01,
            Disappears = 0x02,
            Appears = 0x03,
        };

        public enum EvType : byte
        {
            Reserved = 0x00,
            Notification = 0x01,
            Warning = 0x02,
            Error = 0x03
        };
        public enum EvInstance : byte
        {
            Unknown = 0x00,
            Reserved0 = 0x01,
            Reserved1 = 0x02,
            Reserved2 = 0x03,
            Application = 0x04,
            System = 0x05
        };

        /// <summary>
        /// Bit 3 is the source. For example, qualifier 0xF4 (1111 0100) decodes to mode 3 Appears,
        /// type 3 Error, source 0 Device and instance 4 Application.
        /// </summary>
        public EvSource IolEventSource()
        {
            return (EvSource) ((EventQualifier & 0x08) >> 3);

        }

        public EvMode IolEventMode()
        {
            // Bits 7-6 are the mode; 0xC0 shifts down to 3, Appears.
            return (EvMode) ((EventQualifier & 0xC0) >> 6);
        }

        public EvType IolEventType()
        {
            // Bits 5-4 are the type; 0x30 gives 3, Error, and 0x10 gives 1, Notification.
            return (EvType) ((EventQualifier & 0x30) >> 4);
        }

        public EvInstance IolEventInstance()
        {
            // Bits 2-0 are the instance. Values 6 and 7 have no enum member and come back as
            // unnamed EvInstance values.
            return (EvInstance) (EventQualifier & 0x07);
        }

        public static SmiIolEvent ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null)
            {
                throw new NullReferenceException();
            }
            else if (dataBytes.Length != 5 )
            {
                throw new Exception($"Not enough bytes to parse SmiIolEvent. Expected length '5' given length '{dataBytes.Length}' ");
            }

            var res = new SmiIolEvent
            {
                ArgBlockId = bitConverter.ToUInt16(dataBytes, 0),
                EventQualifier = dataBytes[2],
                EventCode = bitConverter.ToUInt16(dataBytes, 3),
            };

            return res;
        }

    }
}
