/*
 * Builder for array parameters that combines the parameter-builder and title contracts. It adds a
 * read-write sequence of detailed device status descriptions that callers can replace as a whole.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    using System.Collections.Generic;

    public interface IArrayParameterBuilder : IDeviceParameterBuilder, IHaveTitle
    {
        IEnumerable<DetailedDeviceStatusDescription> DetailedDeviceStatusDescriptions { get; set; }
    }
}
