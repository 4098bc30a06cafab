namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// A unit of the IO-Link standard unit definitions: its abbreviation (e.g. "mm") and its text.
/// </summary>
public class IoddUnit
{
    public IoddUnit(string abbreviation, string text)
    {
        Abbreviation = abbreviation;
        Text = text;
    }

    public string Abbreviation { get; }
    public string Text { get; }
}
