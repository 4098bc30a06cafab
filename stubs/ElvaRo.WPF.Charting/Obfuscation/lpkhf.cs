// Stands in for the obfuscator's runtime stream reader `lpkhf`, which part 067's hidden string
// table (ResourceStrings) names. The table is compiled as it stands and nothing calls it; its
// strings are not decoded here, so dizcy reads nothing and throws.
using System;
using System.IO;

internal static class lpkhf
{
    internal static Stream dizcy(Stream stream)
    {
        throw new NotSupportedException("The hidden string table is not decoded here.");
    }
}
