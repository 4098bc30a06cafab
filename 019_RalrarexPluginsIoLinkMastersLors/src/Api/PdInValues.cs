/*
 * Wraps the input process data of one port, parsed from a frame made of a port byte, a status byte
 * and the data.
 */
using System.Linq;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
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
            PdInValues results = null;
            // Needs more than two bytes so that at least one data byte exists; null data throws.
            // For example, {1, 2, 0x7F} gives port 1, Invalid true and data [0x7F].
            if (data.Length > 2)
            {
                results = new PdInValues(data[0], data[1] > 1, data.Skip(2).ToArray());
            }

            return results;
        }
    }
}
