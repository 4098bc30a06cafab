namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;

/// <summary>
/// Marks the read-only monitoring variants of the plugin's docs (those whose IsMonitoringDoc is
/// true); the parametrization variants do not carry it.
/// </summary>
public interface IMonitoringDoc
{
}
