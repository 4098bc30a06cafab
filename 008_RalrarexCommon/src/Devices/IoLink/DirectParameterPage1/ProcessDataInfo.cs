namespace Ralrarex.Common.Devices.IoLink.DirectParameterPage1;

/// <summary>
/// A process data length as direct parameter page 1 gives it: in bits, counted in bits or in
/// octets.
/// </summary>
public class ProcessDataInfo
{
    public ProcessDataInfo(LengthUnit lengthUnit, int processDataLength)
    {
        LengthUnit = lengthUnit;
        ProcessDataLength = processDataLength;
    }

    public LengthUnit LengthUnit { get; }

    /// <summary>
    /// The length in bits.
    /// </summary>
    public int ProcessDataLength { get; }

    /// <summary>
    /// From the ProcessDataIn or ProcessDataOut byte: bit 7 set counts its length (bits 0-4) in
    /// octets, one more than the value; else the value is the length in bits.
    /// </summary>
    public static ProcessDataInfo FromByte(byte value)
    {
        return new ProcessDataInfo((value & 0x80) != 0 ? LengthUnit.Byte : LengthUnit.Bit, DeviceInfoReader.ProcessDataLength(value).bits);
    }
}
