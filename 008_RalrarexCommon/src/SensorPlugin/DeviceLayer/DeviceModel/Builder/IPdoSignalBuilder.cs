/*
 * State signal builder with a second descriptor, WriteSignalDescriptor, kept apart from the
 * inherited SignalDescriptor.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public interface IPdoSignalBuilder : IStateSignalBuilder, IDeviceSignalBuilder, IHaveTitle
    {
        DeviceSignalDescriptor WriteSignalDescriptor { get; set; }
    }
}
