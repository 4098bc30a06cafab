namespace Ralrarex.Plugins.Sensors.PTxx.Docs;

/// <summary>
/// Keys that select which chart settings a chart uses.
/// </summary>
public enum ChartKeys
{
    Temperature
}
