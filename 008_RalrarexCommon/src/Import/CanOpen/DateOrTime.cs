namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Picks the date or the time half when handling a combined timestamp.
/// </summary>
public enum DateOrTime
{
    Date,
    Time
}
