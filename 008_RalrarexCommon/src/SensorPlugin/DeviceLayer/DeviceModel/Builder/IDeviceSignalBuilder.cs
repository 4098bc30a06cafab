/*
 * Describes a builder for one device signal, identified by id and a DeviceSignalDescriptor, that
 * creates an IDeviceSignal against a signal container.
 */
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public interface IDeviceSignalBuilder : IHaveTitle
    {
        string Id { get; set; }
        DeviceSignalDescriptor SignalDescriptor { get; set; }

        IDeviceSignal Build(ISignalContainer signalContainer);

        bool IsBuilderOf<T>();
    }
}
