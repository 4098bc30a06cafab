/*
 * Device signal that also accepts a typed value through Write. T has no constraint, so both value
 * and reference types work.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IWritableSignal<T> : IDeviceSignal
    {
        void Write(T value);
    }
}
