/*
 * Input process data for one port. ParsePdInValues takes byte 0 as the port, treats byte 1 above
 * 0x01 as invalid, and keeps the remaining bytes as values.
 */
namespace Lorsavo.Smi.SmiClientLibrary.Application;

/// <summary>
/// Input Process data structure
/// </summary>
public class PdInValues
{
    public PdInValues(byte port, bool invalid, byte[] pdBytes)
    {
        Port = port;
        Invalid = invalid;
        ProcessValues = pdBytes;
    }

    public bool Invalid { get; }
    public byte[] ProcessValues { get; }
    public byte Port { get; }

    public static PdInValues ParsePdInValues(byte[] data)
    {
        PdInValues result = null;
        // At least three bytes are needed, so there is always at least one value byte. Shorter
        // input returns null, and null input throws.
        if (data.Length > 2)
            result = new PdInValues(data[0], data[1] > 0x01, data.Skip(2).ToArray());
        return result;
    }
}
