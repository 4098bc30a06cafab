/*
 * Sensor status codes numbered 0 to 3, from no error to unknown.
 */
namespace Ralrarex.Plugins.Sensors.R600V.Groups.GroupComponents;

public enum SensorState
{
    NoError = 0,
    ReversibleError = 1,
    IrreversibleError = 2,
    Unknown = 3
}
