namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts;

/// <summary>
/// A switch's application information panel, replaced (and disposed) when the switch's mode
/// changes.
/// </summary>
public interface IHaveSscApplicationInfo : IDisposable
{
}
