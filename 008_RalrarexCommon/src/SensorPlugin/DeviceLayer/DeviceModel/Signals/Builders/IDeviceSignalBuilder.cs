/*
 * Base builder contract for device signals: a property builder that produces an IDeviceSignal and
 * carries a title, plus the id, interval in milliseconds and signal descriptor of the signal to be
 * built.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders
{
    public interface IDeviceSignalBuilder : IDeviceModelPropertyBuilder<IDeviceSignal>, IHaveTitle
    {
        string Id { get; set; }
        double IntervalMs { get; set; }
        DeviceSignalDescriptor SignalDescriptor { get; set; }
    }
}
