/*
 * Holds the SPN descriptions of one JSON file, copied into an array when constructed.
 */
namespace Ralrarex.Common.J1939.Import.Spn;

public class SpnFileContent : ISpnFileContent
{
    public SpnFileContent(IEnumerable<SpnDescription> spnDescriptions)
    {
        SpnDescriptions = spnDescriptions.ToArray();
    }

    public ICollection<SpnDescription> SpnDescriptions { get; }
}
