namespace Ralrarex.Common.PluginInterfaces.Sensor;

/// <summary>
///     Base implementation of <see cref="ISensorPlugin" /> with empty implementations.
/// </summary>
public abstract class SensorPluginBase : ISensorPlugin
{
    /// <inheritdoc cref="IPlugin.PluginUniqueName" />
    public abstract string PluginUniqueName { get; }

    /// <inheritdoc cref="IPlugin.PluginDisplayName" />
    public abstract string PluginDisplayName { get; }

    public abstract int PluginMajorVersion { get; }
    public abstract int PluginMinorVersion { get; }

    /// <summary>
    /// Both hooks are intentionally empty here, so derived plugins needing load or cleanup work
    /// must override them.
    /// </summary>
    public virtual void OnLoaded()
    {
    }

    public virtual void Dispose()
    {
    }
}
