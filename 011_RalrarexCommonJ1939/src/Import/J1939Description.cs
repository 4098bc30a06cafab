/*
 * Pairs the SPN JSON content with the DBC content for one device; either is null when its file was
 * absent.
 */
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.J1939.Import.Spn;

namespace Ralrarex.Common.J1939.Import
{
    public class J1939Description
    {
        public J1939Description(ISpnFileContent spnContent, IDbcContent dbcContent)
        {
            SpnContent = spnContent;
            DbcContent = dbcContent;
        }

        public ISpnFileContent SpnContent { get; }
        public IDbcContent DbcContent { get; }
    }
}
