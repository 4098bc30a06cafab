namespace Ralrarex.Plugins.Sensors.EBxxx.Docs;

/// <summary>
/// Keys under which the documents' chart settings are kept, one for each chart.
/// </summary>
public enum ChartKeys
{
    Position,
    Speed,
    Ssc1Binary,
    Ssc2Binary,
    Ssc3Binary,
    AlarmBit,
    QualityBit,
    QualityValue,
    ConditionMonitoringBit,
    Temperature,
    TemperatureHistogram,
    TemperatureMonitoringBinary,
    SpeedHistogram,
    WorkingDistance,
    WorkingDistanceHistogram,
    WorkingDistanceMonitoringBit
}
