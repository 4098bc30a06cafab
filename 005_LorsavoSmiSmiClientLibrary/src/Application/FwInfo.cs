/*
 * Decodes a firmware information block of at least 128 bytes into numeric version fields and four
 * text fields. Numbers are read through the supplied IBitConverter, so the caller chooses the byte
 * order. The text starts at offset 16 as ASCII and is split on NUL bytes.
 */
using System.Text;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application;

public class FwInfo
{
    public UInt32 FwInfoVerion { get; private set; }
    public Byte Major { get; private set; }
    public Byte Minor { get; private set; }
    public Byte Build { get; private set; }
    public UInt32 UniqueBuildNr { get; private set; }
    public UInt32 SubVersionRev { get; private set; }
    public String Version { get; private set; }
    public String UniqueBuildStr { get; private set; }
    public String Type { get; private set; }
    public String Label { get; private set; }

    public static FwInfo ParseFwInfo(Byte[] data, IBitConverter bitConverter)
    {
        FwInfo result = null;
        // Null input or input shorter than 128 bytes returns null instead of throwing.
        if (data is {Length: >= 128})
        {
            result = new FwInfo
            {
                FwInfoVerion = bitConverter.ToUInt32(data, 0),
                Major = data[4],
                Minor = data[5],
                Build = data[6],
                UniqueBuildNr = bitConverter.ToUInt32(data, 8),
                SubVersionRev = bitConverter.ToUInt32(data, 12)
            };
            // RemoveEmptyEntries collapses any run of NUL padding, so the four strings are taken
            // in order however they are padded. A block with fewer than four non-empty strings
            // makes the indexing below throw.
            var versionStr = Encoding.ASCII.GetString(data, 16, data.Length - 16)
                .Split('\0', StringSplitOptions.RemoveEmptyEntries);
            result.Version = versionStr[0];
            result.UniqueBuildStr = versionStr[1];
            result.Type = versionStr[2];
            result.Label = versionStr[3];
        }

        return result;
    }
}
