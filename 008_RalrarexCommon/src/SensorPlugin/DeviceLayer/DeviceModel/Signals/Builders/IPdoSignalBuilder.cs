/*
 * Builder contract for PDO signals that holds a second descriptor, WriteSignalDescriptor, beside
 * the inherited SignalDescriptor.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders
{
    public interface IPdoSignalBuilder : IDeviceSignalBuilder
    {
        DeviceSignalDescriptor WriteSignalDescriptor { get; set; }
    }
}
