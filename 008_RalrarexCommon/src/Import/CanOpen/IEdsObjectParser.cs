/*
 * Builds objects, and sub-objects tied to a parent and sub-index, from section key-value pairs.
 * Serialize writes an object back as text.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

public interface IEdsObjectParser
{
    IEdsSubObject ParseSubObject( IEdsObject parent, int subIndex,
        IEnumerable<KeyValuePair<string, string>> properties );

    IEdsObject ParseObject( int index, IEnumerable<KeyValuePair<string, string>> properties );

    string Serialize( IEdsObject edsObject );
}
