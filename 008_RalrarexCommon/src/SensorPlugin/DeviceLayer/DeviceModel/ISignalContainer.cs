/*
 * Type-keyed store of device signals. Attached, built, has and get queries take the signal type as
 * T. AddSignal accepts an instance under T, and AttachSignal returns a signal builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel
{
    public interface ISignalContainer
    {
        bool IsSignalAttached<T>() where T : IDeviceSignal;

        bool IsSignalBuilt<T>() where T : IDeviceSignal;

        bool HasSignal<T>() where T : IDeviceSignal;

        T GetSignal<T>() where T : IDeviceSignal;

        void AddSignal<T>(IDeviceSignal signal) where T : IDeviceSignal;

        Builder.IDeviceSignalBuilder AttachSignal<T>() where T : IDeviceSignal;
    }
}
