namespace Ralrarex.Visuals.ChartArea.Charts;

/// <summary>
/// Drops the data collected so far.
/// </summary>
public interface ICanResetData
{
    void ResetData();
}
