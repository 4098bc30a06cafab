/*
 * Parses an object section against a caller-supplied dictionary of objects by index, and
 * serializes sections back to text.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

public interface IObjectSectionParser
{
    IObjectSection Parse( EdsSection edsSection, Dictionary<int, IEdsObject> objectDictionary );

    string Serialize( IObjectSection objectSection );
}
