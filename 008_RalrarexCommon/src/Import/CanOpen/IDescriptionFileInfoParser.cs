/*
 * Turns FileInfo key-value pairs into an IDescriptionFileInfo and serializes one back to text.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

public interface IDescriptionFileInfoParser
{
    IDescriptionFileInfo Parse( IEnumerable<KeyValuePair<string, string>> properties );

    string Serialize( IDescriptionFileInfo descriptionFileInfo );
}
