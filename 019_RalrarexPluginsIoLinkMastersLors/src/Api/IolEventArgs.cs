/*
 * Holds an IO-Link event decoded from a seven-byte record laid out as port, instance, type, mode,
 * source and a 16-bit event code.
 */
using System;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class IolEventArgs: EventArgs
    {
        public enum EvInstance : byte
        {
            Unknown = 0,
            Reserved0 = 1,
            Reserved1 = 2,
            Reserved2 = 3,
            Application = 4
        }

        public enum EvType : byte
        {
            Reserved = 0,
            Notification = 1,
            Warning = 2,
            Error = 3
        }
        
        public enum EvMode : byte
        {
            Reserved = 0,
            SingleShot = 1,
            Disappears = 2,
            Appears = 3
        }

        public enum EvSource : byte
        {
            Device = 0,
            MasterOrPort = 1
        }

        public byte Port { get; private set; }
        public EvInstance Instance { get; private set; }
        public EvType Type { get; private set; }
        public EvMode Mode { get; private set; }
        public EvSource Source { get; private set; }
        public UInt16 Code { get; private set; }

        public static IolEventArgs ParseEventInfo(byte[] dataBytes)
        {
            IolEventArgs result = null;

            // Null input, or any length other than exactly 7, returns null instead of throwing.
            if (dataBytes != null && dataBytes.Length == 7)
            {
                result = new IolEventArgs();
                result.Port = dataBytes[0];
                // The casts do not check range, so a byte such as 9 yields an instance value that
                // no named member covers, and the same holds for type, mode and source.
                result.Instance = (EvInstance)dataBytes[1];
                result.Type = (EvType)dataBytes[2];
                result.Mode = (EvMode)dataBytes[3];
                result.Source = (EvSource)dataBytes[4];
                // Bytes 5 and 6 form the code in the machine's byte order; for example, 0x10
                // followed by 0x18 gives 0x1810 on a little-endian host.
                result.Code = BitConverter.ToUInt16(dataBytes, 5);
            }

            return result;
        }
    }
}
