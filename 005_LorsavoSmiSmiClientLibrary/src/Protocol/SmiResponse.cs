/*
 * Splits a raw SMI frame into its header fields and argument block. Byte 0 is the client id and
 * byte 1 is the port. Bytes 2–3 (block id) and 4–5 (length) are read through the converter, and
 * everything after the header becomes ArgBlock.
 */
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Protocol
{
    public class SmiResponse
    {
        public byte ClientId { get; private set; }
        public byte PortNumber { get; private set; }
        public ushort RefArgBlockId { get; private set; }
        public ushort ArgBlockLength { get; private set; }
        public byte[] ArgBlock { get; private set; }

        public static SmiResponse ParseResponse(byte[] responseBytes, IBitConverter bitConverter)
        {
            if (responseBytes == null)
                throw new ArgumentNullException(nameof(responseBytes));

            // A frame under six bytes throws. A frame of exactly six bytes gives an empty,
            // non-null ArgBlock.
            if (responseBytes.Length < 6)
                throw new ArgumentOutOfRangeException(nameof(responseBytes));

            var rsp = new SmiResponse
            {
                ClientId = responseBytes[0],
                PortNumber = responseBytes[1],
                RefArgBlockId = bitConverter.ToUInt16(responseBytes, 2),
                ArgBlockLength = bitConverter.ToUInt16(responseBytes, 4),
                ArgBlock = responseBytes.Skip(6).ToArray()
            };
            return rsp;
        }
    }
}
