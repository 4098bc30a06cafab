/*
 * Value handler that can also refresh its value from the device.
 */
namespace Ralrarex.Common.SensorPlugin.ValueHandler
{
    public interface IDeviceDependentValueHandler<T> : IValueHandler<T>
    {
        void UpdateFromDevice();
    }
}
