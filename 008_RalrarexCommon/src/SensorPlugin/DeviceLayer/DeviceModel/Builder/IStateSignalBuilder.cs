/*
 * Signal builder that adds an interval in milliseconds for state signals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public interface IStateSignalBuilder : IDeviceSignalBuilder, IHaveTitle
    {
        double IntervalMs { get; set; }
}
}
