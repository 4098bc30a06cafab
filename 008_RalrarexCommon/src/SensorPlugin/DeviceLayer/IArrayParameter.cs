/*
 * Read-only array value; out T lets a string array parameter serve as an object one.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IArrayParameter<out T> : IDeviceParameter
    {
        T[] Value { get; }
    }
}
