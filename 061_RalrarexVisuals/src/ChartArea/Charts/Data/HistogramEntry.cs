/*
 * Immutable pair of an entry name and its event count, both set at construction.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Data;

public class HistogramEntry
{
    public HistogramEntry(string entryName, int eventCount)
    {
        EntryName = entryName;
        EventCount = eventCount;
    }

    public string EntryName { get; }

    public int EventCount { get; }
}
