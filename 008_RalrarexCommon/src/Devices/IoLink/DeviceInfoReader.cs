using System;
using System.Text;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Reads a device's identity over its port: direct parameter page 1 (index 0) and the
    /// identification strings at indices 0x12 to 0x17, which a device may leave out.
    /// </summary>
    internal static class DeviceInfoReader
    {
        public static DeviceInfo Read(IPortApi portApi)
        {
            var page = portApi.ReadParameter(0, 0, 16);
            var (pdiBits, sio) = ProcessDataLength(page[5]);
            var (pdoBits, _) = ProcessDataLength(page[6]);

            return new DeviceInfo
            {
                MasterCycleTime = CycleTime(page[1]),
                IsduSupport = (page[3] & 0x01) != 0,
                Revision = page[4] >= 0x11 ? IoLinkRevision.V11 : IoLinkRevision.V10,
                PdiBitCount = pdiBits,
                PdiByteCount = (pdiBits + 7) / 8,
                PdoBitCount = pdoBits,
                PdoByteCount = (pdoBits + 7) / 8,
                SioSupport = sio,
                VendorId = (page[7] << 8) | page[8],
                DeviceId = (page[9] << 16) | (page[10] << 8) | page[11],
                ProductName = ReadString(portApi, 0x12),
                ProductId = ReadString(portApi, 0x13),
                SerialNumber = ReadString(portApi, 0x15),
                HardwareRevision = ReadString(portApi, 0x16),
                FirmwareRevision = ReadString(portApi, 0x17),
            };
        }

        /// <summary>
        /// Bit 7 set: the length is given in bytes (value + 1); else in bits. Bit 6: SIO mode.
        /// </summary>
        internal static (int bits, bool sio) ProcessDataLength(byte value)
        {
            var length = value & 0x1F;
            var bits = (value & 0x80) != 0 ? (length + 1) * 8 : length;
            return (bits, (value & 0x40) != 0);
        }

        internal static TimeSpan CycleTime(byte value)
        {
            var multiplier = value & 0x3F;
            var milliseconds = (Timebase)(value >> 6) switch
            {
                Timebase.Timebase100 => 0.1 * multiplier,
                Timebase.Timebase400 => 6.4 + 0.4 * multiplier,
                Timebase.Timebase1600 => 32 + 1.6 * multiplier,
                _ => 0,
            };
            return TimeSpan.FromMilliseconds(milliseconds);
        }

        internal static string ReadString(IPortApi portApi, int index)
        {
            try
            {
                return Encoding.UTF8.GetString(portApi.ReadParameter(index, 0, 64)).TrimEnd('\0');
            }
            // A master that reports the device's refusal as its own error (the TMG master) throws
            // the master's exception.
            catch (Exception exception) when (exception is IoLinkException || exception is IoLinkMasterCommunicationException)
            {
                return null;
            }
        }
    }
}
