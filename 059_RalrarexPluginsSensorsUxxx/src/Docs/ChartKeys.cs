namespace Ralrarex.Plugins.Sensors.Uxxx.Docs;

/// <summary>
/// Keys that select the stored settings for each chart of the plugin's documents.
/// </summary>
public enum ChartKeys
{
	Distance,
	Level,
	AnalogOutputConfiguration,
	Ssc1Binary,
	Ssc2Binary,
	Ssc4Binary,
	Ssc1Count,
	Ssc2Count,
	Ssc1SwitchCount,
	Ssc2SwitchCount,
	Ssc4SwitchCount,
	DistanceResettableHistogram,
	LevelResettableHistogram,
	DeviceTemperatureLifetimeHistogram,
	PowerSupplyVoltageLifetimeHistogram
}
