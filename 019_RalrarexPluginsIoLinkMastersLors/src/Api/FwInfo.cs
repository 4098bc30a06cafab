/*
 * Parses a firmware information block made of fixed binary version fields followed by
 * NUL-separated ASCII strings for version, build, type and label.
 */
using System;
using System.Text;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class FwInfo
    {
        public uint FwInfoVerion { get; private set; }
        public byte Major { get; private set; }
        public byte Minor { get; private set; }
        public byte Build { get; private set; }
        public uint UniqueBuildNr { get; private set; }
        public uint SubVersionRev { get; private set; }
        public string Version { get; private set; }
        public string UniqueBuildStr { get; private set; }
        public string Type { get; private set; }
        public string Label { get; private set; }

        public static FwInfo ParseFwInfo(byte[] data)
        {
            FwInfo fwInfo = null;
            // Null or shorter input yields null; at least 128 bytes are required, even though the
            // text part begins at offset 16.
            if (data != null && data.Length >= 128)
            {
                fwInfo = new FwInfo();
                // Multi-byte fields use BitConverter and so follow the machine's byte order; byte
                // 7 is never read.
                fwInfo.FwInfoVerion = BitConverter.ToUInt32(data, 0);
                fwInfo.Major = data[4];
                fwInfo.Minor = data[5];
                fwInfo.Build = data[6];
                fwInfo.UniqueBuildNr = BitConverter.ToUInt32(data, 8);
                fwInfo.SubVersionRev = BitConverter.ToUInt32(data, 12);
                // Splits on the NUL character and drops empty pieces, so padding NULs vanish; if
                // fewer than four strings remain, the indexing below throws.
                String[] syns = Encoding.ASCII.GetString(data, 16, data.Length - 16).Split(new char[1], StringSplitOptions.RemoveEmptyEntries);
                fwInfo.Version = syns[0];
                fwInfo.UniqueBuildStr = syns[1];
                fwInfo.Type = syns[2];
                fwInfo.Label = syns[3];
            }

            return fwInfo;
        }
    }
}
