/*
 * Attaches a builder for the signal type given as T and returns it so its settings can be filled
 * in.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
public interface IDeviceSignalBuilderContainer
{
    IDeviceSignalBuilder AttachSignalBuilderForType<T>() where T : IDeviceSignal;
}
