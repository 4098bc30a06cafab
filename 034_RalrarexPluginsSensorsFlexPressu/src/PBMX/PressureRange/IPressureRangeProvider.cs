/*
 * Finds the sensor type entry that matches a sensor type code string.
 */
namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.PressureRange;

public interface IPressureRangeProvider
{
    SensorTypeEntry GetSensorTypeEntry(string sensorTypeCode);
}
