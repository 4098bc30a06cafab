/*
 * Holds the SPN descriptions that were read from one loaded SPN file.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.J1939.Import.Spn;

public interface ISpnFileContent
{
    ICollection<SpnDescription> SpnDescriptions { get; }
}
