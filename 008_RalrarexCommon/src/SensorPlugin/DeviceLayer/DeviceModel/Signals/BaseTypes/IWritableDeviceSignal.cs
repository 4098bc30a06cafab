/*
 * Generic device signal contract that adds a Write method taking a value of the signal's type
 * parameter T.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes
{
    public interface IWritableDeviceSignal<T> : IDeviceSignal
    {
        void Write(T value);
    }
}
