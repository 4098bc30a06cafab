/*
 * String keys for sensor-plugin documents, declared as constants so they can be used in attribute
 * arguments.
 */
namespace Ralrarex.Common.Attributes;

/// <summary>
/// The keys of the sensor-plugin documents (<see cref="RalrarexItemKeyAttribute"/>): each is its name.
/// </summary>
public static class DocAwareIds
{
    /// <summary>
    /// Because each value comes from nameof, renaming a constant changes the key string it stands
    /// for as well.
    /// </summary>
    public const string MonitoringTabbedDoc = nameof(MonitoringTabbedDoc);
    public const string ParametrizationTabbedDoc = nameof(ParametrizationTabbedDoc);
    public const string MeasurementValueMonitoringDoc = nameof(MeasurementValueMonitoringDoc);
    public const string SwitchesMonitoringTabbedDoc = nameof(SwitchesMonitoringTabbedDoc);
    public const string SwitchesParametrizationTabbedDoc = nameof(SwitchesParametrizationTabbedDoc);
    public const string Switch1MonitoringDoc = nameof(Switch1MonitoringDoc);
    public const string Switch2MonitoringDoc = nameof(Switch2MonitoringDoc);
}
