namespace Ralrarex.Common.SensorPlugin;

/// <summary>
/// A Refresh trigger that can be started and stopped on demand. A refresh trigger (<seealso cref="SensorPlugin.Helper.RefreshTrigger" />) is used for repeated sampling of signals or device parameters from a connected sensor.
/// This interface mostly makes sense for signal triggers since they usually sample the sensor all the time. Sampling device parameters is usually enough to do it only once the device model is present.
/// All device models implement this interface, so each model has triggers for sampling signals and device parameters that can be controlled on demand at runtime.
/// This is especially useful for better control of sampling rates which need to be reduced and increased dynamically in some use cases.
/// </summary>
public interface IHaveStartAndStoppableRefreshTrigger
{
    /// <summary>
    /// Start and stop must be callable repeatedly to raise or lower sampling at runtime.
    /// </summary>
    void StartRefreshTrigger();
    void StopRefreshTrigger();
}
