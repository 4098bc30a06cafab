namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// One item mapped into a TX PDO, as read from the device's mapping parameters: the object's index
/// and subindex and the bits it takes in the PDO.
/// </summary>
public class PdoMapping
{
    public PdoMapping(ushort index, byte subIndex, byte bitLength)
    {
        Index = index;
        SubIndex = subIndex;
        BitLength = bitLength;
    }

    public ushort Index { get; }

    public byte SubIndex { get; }

    public byte BitLength { get; }
}
