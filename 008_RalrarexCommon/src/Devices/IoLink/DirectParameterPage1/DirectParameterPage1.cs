/*
 * Decodes the bytes of direct parameter page 1 into typed values in one pass. FromBytes fills
 * every property in a single object initializer, and since the setters are private the values
 * cannot change afterwards.
 */
using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Devices.IoLink.DirectParameterPage1;

/// <summary>
/// Direct parameter page 1 of an IO-Link device (its first 16 bytes, as IO-Link defines them):
/// cycle times, M-sequence capability, revision, process data lengths, vendor and device id.
/// </summary>
public class DirectParameterPage1
{
    public string RawData { get; private set; }

    public double MasterCycleTime { get; private set; }

    public double MinCycleTime { get; private set; }

    public bool IsduSupported { get; private set; }

    public MSequenceType OperateMode { get; private set; }

    public MSequenceType PreOperateMode { get; private set; }

    public string RevisionId { get; private set; }

    public ProcessDataInfo ProcessDataIn { get; private set; }

    public ProcessDataInfo ProcessDataOut { get; private set; }

    public bool SioModeSupported { get; private set; }

    public int VendorId { get; private set; }

    public int DeviceId { get; private set; }

    public static DirectParameterPage1 FromBytes(byte[] bytes)
    {
        // Only bytes 1 to 11 are read, so 12 bytes are enough. A longer array is accepted, and all
        // of it still goes into RawData.
        if (bytes == null || bytes.Length < 12)
        {
            throw new ArgumentException("Direct parameter page 1 has at least 12 bytes.", nameof(bytes));
        }

        // Example with capability 0x2B: bit 0 is set, so IsduSupported is true. Bits 1 to 3 give
        // (0x2B >> 1) & 7 = 5, which is Code5. Bits 4 and 5 give (0x2B >> 4) & 3 = 2, which is
        // Code2.
        var capability = bytes[3];
        // A revision byte of 0x11 gives "1.1". Vendor bytes 0x01 and 0x2C give 300. The device id
        // takes bytes 9 to 11, high byte first. SioModeSupported reads bit 6 of the ProcessDataIn
        // byte.
        return new DirectParameterPage1
        {
            RawData = bytes.ToHexString(),
            MasterCycleTime = DeviceInfoReader.CycleTime(bytes[1]).TotalMilliseconds,
            MinCycleTime = DeviceInfoReader.CycleTime(bytes[2]).TotalMilliseconds,
            IsduSupported = (capability & 0x01) != 0,
            OperateMode = (MSequenceType)((capability >> 1) & 0x07),
            PreOperateMode = (MSequenceType)((capability >> 4) & 0x03),
            RevisionId = $"{bytes[4] >> 4}.{bytes[4] & 0x0F}",
            ProcessDataIn = ProcessDataInfo.FromByte(bytes[5]),
            SioModeSupported = (bytes[5] & 0x40) != 0,
            ProcessDataOut = ProcessDataInfo.FromByte(bytes[6]),
            VendorId = (bytes[7] << 8) | bytes[8],
            DeviceId = (bytes[9] << 16) | (bytes[10] << 8) | bytes[11]
        };
    }
}
