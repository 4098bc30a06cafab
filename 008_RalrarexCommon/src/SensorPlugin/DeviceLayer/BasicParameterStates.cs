/*
 * Holds one member, Unknown, which is also the zero default.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public enum BasicParameterStates
    {
        Unknown
    }
}
