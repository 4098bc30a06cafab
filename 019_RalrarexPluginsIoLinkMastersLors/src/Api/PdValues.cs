/*
 * Wraps the process data of one port, parsed from a frame made of a port byte, a status byte and
 * the data bytes.
 */
using System.Linq;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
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
            PdValues results = null;
            // A frame of three or fewer bytes gives null; a status byte of 0 or 1 gives Invalid
            // false, and 2 or more gives true.
            if (data.Length > 2)
            {
                results = new PdValues(data[0], data[1] > 1, data.Skip(2).ToArray());
            }

            return results;
        }
    }
}
