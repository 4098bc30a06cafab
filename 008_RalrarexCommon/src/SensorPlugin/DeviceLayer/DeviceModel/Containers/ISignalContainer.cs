/*
 * Type-keyed access to signals. HasSignal tests for presence and GetSignal returns one.
 * AttachSignal returns a builder for T, not the signal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface ISignalContainer
{
    bool HasSignal<T>() where T : IDeviceSignal;
    T GetSignal<T>() where T : IDeviceSignal;
    IDeviceSignalBuilder AttachSignal<T>() where T : IDeviceSignal;
}
