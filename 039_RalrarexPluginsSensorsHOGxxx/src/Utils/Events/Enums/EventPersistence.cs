/*
 * Classifies event persistence with explicit values, from 0 for Unclassified up to 3 for
 * Temporary.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.Enums
{
#pragma warning disable SA1602, SA1649
    public enum EventPersistence
    {
        Unclassified = 0,
        Static = 1,
        Dynamic = 2,
        Temporary = 3,
    }
#pragma warning restore SA1602, SA1649
}
