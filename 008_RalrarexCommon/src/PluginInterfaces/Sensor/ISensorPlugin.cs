namespace Ralrarex.Common.PluginInterfaces.Sensor;

/// <summary>
/// Marks a plugin that brings support for sensors.
/// </summary>
public interface ISensorPlugin : IPlugin
{
}
