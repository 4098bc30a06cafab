/*
 * Converts the Comments section between its key-value pairs and serialized text.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

internal interface ICommentsParser
{
    string Serialize( Comments comments );

    Comments Parse( IEnumerable<KeyValuePair<string, string>> edsSectionProperties );
}
