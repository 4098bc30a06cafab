/*
 * Lets callers fetch the builder for a signal type T, where T must implement IDeviceSignal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public interface IDeviceSignalBuilderContainer
    {
        IDeviceSignalBuilder GetSignalBuilder<T>() where T : IDeviceSignal;
}
}
