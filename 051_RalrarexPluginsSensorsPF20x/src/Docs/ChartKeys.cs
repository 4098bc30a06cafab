/*
 * Identifies each chart of the PF20x documents by a key.
 */
namespace Ralrarex.Plugins.Sensors.PF20x.Docs;

public enum ChartKeys
{
    FlowSpeed,
    Temperature,
    FlowVolume,
    BinaryOutput1,
    BinaryOutput2,
    AnalogOutputConfiguration
}
