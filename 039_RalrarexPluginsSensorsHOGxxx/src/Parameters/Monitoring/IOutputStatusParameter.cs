namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;

/// <summary>
/// Device model key of the output status.
/// </summary>
public interface IOutputStatusParameter : IStatusParameter
{
}
