/*
 * Enumerates chart keys, numbered from 0 upward in declaration order.
 */
namespace Ralrarex.Plugins.Sensors.Conductivity.Docs
{
	public enum ChartKeys
	{
		MeasurementValue = 0,
		Temperature,
		Ssc1Binary,
		Ssc2Binary,
		SwitchSource,
	}
}
