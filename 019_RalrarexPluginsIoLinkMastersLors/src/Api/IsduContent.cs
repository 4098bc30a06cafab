/*
 * Carries the result of an ISDU access on a port: either data bytes with ErrorCode 0, or an error
 * code with DataBytes set to null.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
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
}
