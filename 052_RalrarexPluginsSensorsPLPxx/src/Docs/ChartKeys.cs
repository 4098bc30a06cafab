/*
 * Keys selecting the stored chart settings for each document chart.
 */
namespace Ralrarex.Plugins.Sensors.PLPxx.Docs;

public enum ChartKeys
{
	Ssc1Binary,
	MeasurementValue,
	AnalogOutput
}
