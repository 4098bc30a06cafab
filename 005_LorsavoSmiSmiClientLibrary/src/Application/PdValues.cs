/*
 * Process data for one port with the same layout as PdInValues. Byte 0 is the port, byte 1 above
 * 0x01 flags invalid data, and the remaining bytes are the values.
 */
namespace Lorsavo.Smi.SmiClientLibrary.Application;

public class PdValues
{
    public PdValues(byte port, bool invalid, byte[] pdBytes)
    {
        Port = port;
        Invalid = invalid;
        ProcessValues = pdBytes;
    }

    public bool Invalid { get; }
    public byte[] ProcessValues { get; }
    public byte Port { get; }

    public static PdValues ParsePdValues(byte[] data)
    {
        PdValues result = null;
        // Input of two bytes or fewer returns null, and null input throws.
        if (data.Length > 2) result = new PdValues(data[0], data[1] > 0x01, data.Skip(2).ToArray());
        return result;
    }
}
