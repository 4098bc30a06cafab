/*
 * Identifiers for charts: binary, position and speed for each of three SSC channels, plus
 * device-level speed, position and electrical interface.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs
{
    public enum ChartKeys
    {
        /// <summary>
        /// The values are implicit ordinals from 0, so inserting or reordering members changes the
        /// numbers of the members after them.
        /// </summary>
        ElectricalInterface,
        Ssc1Binary,
        Ssc1Position,
        Ssc1Speed,
        Ssc2Binary,
        Ssc2Position,
        Ssc2Speed,
        Ssc3Binary,
        Ssc3Position,
        Ssc3Speed,
        Speed,
        Position,
    }
}
