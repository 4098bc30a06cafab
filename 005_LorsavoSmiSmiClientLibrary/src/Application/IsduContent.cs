/*
 * Result of an ISDU transfer on one port. It holds either returned data with error code 0, or an
 * error code with null data.
 */
namespace Lorsavo.Smi.SmiClientLibrary.Application;

public class IsduContent
{
    public IsduContent(byte port, byte[] dataBytes)
    {
        Port = port;
        ErrorCode = 0;
        DataBytes = dataBytes;
    }

    public IsduContent(byte port, ushort errorCode)
    {
        Port = port;
        ErrorCode = errorCode;
        DataBytes = null;
    }

    public ushort ErrorCode { get; }
    public byte[] DataBytes { get; }
    public byte Port { get; }
}
